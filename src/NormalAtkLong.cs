/*
 * Runs the spear normal-attack combo. UpdateStep plays the step's animations, faces the target,
 * optionally pushes the unit, and triggers up to three effect scripts according to five-entry
 * per-step tables: a thrust swing, a punch shockwave aimed at the unit's target, and a ground
 * splash. Every effect delay is reduced by the unit's attack speed. CancelAtk stops all three
 * effects.
 */
using UnityEngine;

public class NormalAtkLong : NormalAtkBase
{
    //                                        刺突1      刺突2    击上 击下    震地
    
    //突刺
    private bool[] EF_THRUST_ENABLE =           { true,     false,   true,   false,   true   };
    /// <summary>
    /// Thrust is enabled on steps 0, 2 and 4, and its rising flag is false for every step.
    /// </summary>
    private bool[] EF_THRUST_RISING =           { false,    false,   false,   false,   false  };
    private float[] EF_THRUST_DELAY =           { 0.10f,    0.20f,   0.24f,    0.11f,   0.20f    };
    private int[] EF_THRUST_FORCE =             { 30,       0,      30,      0,       70    };

    //冲击波
    private bool[] EF_PUNCH_ENABLE =            { true,     true,   true,    true,    false };
    private float[] EF_PUNCH_DELAY =            { 0.30f,    0.30f,   0.10f,    0.40f,    0.00f   };
    private int[] EF_PUNCH_FORCE =              { 0,        40,      0,       0,       0 };
    /// <summary>
    /// Multiplied by atkSpeed before reaching PunchShoot. With atkSpeed 0.2, step 1 passes -9 and
    /// step 3 passes 6; zero entries stay zero.
    /// </summary>
    private float[] EF_PUNCH_STEP =             { 0f,       -45f,    0f,      30f,     0f  };
    private float[] EF_PUNCH_UPANGLE =          { 0,        0.8f,    0f,      0f,      0f  };
    /// <summary>
    /// Step 4 has the punch disabled, so its zero size is never used.
    /// </summary>
    private float[] EF_PUNCH_COLLIDERSIZE =     { 0.06f,    0.10f,   0.06f,    0.15f,    0f };
    /// <summary>
    /// Only step 3 sets the boom flag.
    /// </summary>
    private bool[] EF_PUNCH_BOOM =              { false,    false,   false,   true,    false };

    //震地
    private bool[] EF_SPLASH_ENABLE =           { false,    false,   false,   false,   true  };

    //推进
    private int[] ADD_RIGIDBODY_FORCE =         { 0,        0,      0,       0,       120   };

    //攻击
    public NormalAtkLong()
    {
        m_weaponType = (int)eWeaponType.Weapon_Type_Spear;
    }

    protected override float UpdateStep(int nStep)
    {
        float useTime = 0.0f;
        if (nStep < 0 || nStep > m_totalStep)
            return useTime;

        OnFog();

        //数值
        int extraForce = 0;

        //动画
        m_unit.PlayAnimationByName(ANIM_NAME[nStep], false);
        useTime = m_unit.GetAnimationTime(ANIM_NAME[nStep]);

        //武器额外动作
        if (EX_ANIM_NAME[nStep].Length > 0)
        {
            m_tmpAttack = m_unit.PlayAnimationQueued(EX_ANIM_NAME[nStep], QueueMode.CompleteOthers);

            m_tmpAttack.speed = 0.71999997f;

            m_tmpAttack.layer = 1;
        }

        float atkSpeed = m_unit.GetAtkSpeed();

        //目标方向
        Vector3 direction = m_target.GetCurPos() - m_unit.GetCurPos();
        direction.y = 0;
        Vector3 atkDir = Vector3.Normalize(direction);

        m_unit.LookToTarget(m_target.transform);

        //添加向前推力
        if (ADD_RIGIDBODY_FORCE[nStep] > 0)
        {
            // Only step 4 has a positive push: 120 along the flattened target direction.
            m_unit.MoveWithNormalAtk(atkDir * ADD_RIGIDBODY_FORCE[nStep]);
        }

        //突刺
        if (EF_THRUST_ENABLE[nStep])
        {
            m_thrustScript.m_attackRising = EF_THRUST_RISING[nStep];
            extraForce = EF_THRUST_FORCE[nStep];
            // The fixed arguments 4 and 1 differ from the 2 and 2 used by the blade swing calls.
            m_thrustScript.SwingOn(EF_THRUST_DELAY[nStep] - atkSpeed, 4, 1, 20, 1, extraForce);
        }

        //冲击波
        if (EF_PUNCH_ENABLE[nStep])
        {
            m_punchScript.m_attackRising = false;
            // Takes its target from m_unit.target, not from the m_target used for the direction
            // above. The step value is scaled by attack speed.
            m_punchScript.PunchShoot(EF_PUNCH_DELAY[nStep] - atkSpeed, EF_PUNCH_FORCE[nStep], m_unit.target.transform, atkSpeed * EF_PUNCH_STEP[nStep], EF_PUNCH_UPANGLE[nStep], EF_PUNCH_COLLIDERSIZE[nStep], EF_PUNCH_BOOM[nStep]);
        }  

        //震地
        if (EF_SPLASH_ENABLE[nStep])
        {
            // Ef_Shake on the splash object is disabled before every splash. The splash uses a
            // fixed base delay of 0.60 s minus attack speed.
            m_splashScript.gameObject.GetComponent<Ef_Shake>().enabled = false;
            m_splashScript.m_attackRising = false;
            m_splashScript.SplashOn(true, 0.05f, 0.60f - atkSpeed);
        }

        m_unit.SetCurDir(atkDir);
        return useTime;
    }

    public override void CancelAtk()
    {
        base.CancelAtk();

        m_thrustScript.SwingOff();
        m_punchScript.PunchOff();
        m_splashScript.SplashOff();
    }
}
