/*
 * Runs the one-handed sword normal-attack combo. UpdateStep plays the step's animations, faces the
 * target, always calls MoveWithNormalAtk with the table's push, and starts a swing effect or, at
 * step 3, a thrust. Step 3 also schedules atk4FogCallback 0.18 s later, which calls OnFog(1) in
 * addition to the usual OnFog. CancelAtk stops both effects and that pending callback.
 */
using UnityEngine;

public class NormalAtkSingle : NormalAtkBase
{
    //swing1
    //                                              拔刀  一段   二段   三段   投
    private bool[] EF_SWING1_ENABLE =                {  true, true,  true,  false, true  };
    private Quaternion[] EF_SWING1_ROTATION =        { Quaternion.Euler(0, 0, 180), Quaternion.Euler(0, 0, 40), Quaternion.Euler(0, 0, 330), Quaternion.identity, Quaternion.identity };
    private Vector3[] EF_SWING1_OFF =                { Vector3.up * 0.055f, Vector3.up * 0.12f, Vector3.up * 0.10f, Vector3.zero, Vector3.up * 0.055f };
    /// <summary>
    /// Rising flag copied to the swing script; it is true only at steps 1 and 4.
    /// </summary>
    private bool[] EF_SWING1_RISING =                {       false,                true,              false,             false,             true };
    private float[] EF_SWING1_DELAY =               {       0.15f,               0.15f,              0.20f,               0f,              0.21f};
    /// <summary>
    /// Only step 4 adds extra force, 150, to its swing.
    /// </summary>
    private int[] EF_SWING1_FORCE =                 {         0,                   0,                  0,                 0,                150 };

    //推进
    //                                                拔刀    一段    二段   三段   投
    private int[] ADD_RIGIDBODY_FORCE =               { 110,    110,    110,    30,    0};    //当个攻击时添加的向前推力

    //Thrust
    private bool[] EF_THRUST_ENABLE =                 {false,  false, false, true, false   };

    //攻击
    public NormalAtkSingle()
    {
        m_weaponType = (int)eWeaponType.Weapon_Type_Sword;
    }

    void Start()
    {
    }
    protected override float UpdateStep(int nStep)
    {
        float useTime = 0.0f;
        if (nStep < 0 || nStep > m_totalStep)
            return useTime;

        // The extra fog call fires 0.18 s after this step starts; CancelAtk removes it if the
        // attack is cut short.
        if (nStep == 3)
        {
            Invoke("atk4FogCallback", 0.18f);
        }
        OnFog();

        //目标方向
        Vector3 direction = m_target.GetCurPos() - m_unit.GetCurPos();
        direction.y = 0;
        // Normalized in place; the same vector feeds both the push and SetCurDir.
        direction.Normalize();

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

        //数值
        int extraForce = 0;

        // After facing, the push is applied with no check, so step 4's zero entry passes a zero
        // vector to MoveWithNormalAtk.
        m_unit.LookToTarget(m_target.transform);

        //添加向前推力
        m_unit.MoveWithNormalAtk(direction * ADD_RIGIDBODY_FORCE[nStep]);

        //挥砍特效
        if (EF_SWING1_ENABLE[nStep])
        {
            // The swing object is explicitly activated before it is rotated and positioned.
            SafeGameObject.SetActiveSafe(m_efSwing1.gameObject, true);
            m_efSwing1.localRotation = EF_SWING1_ROTATION[nStep];
            m_efSwing1.position = m_transform.position + EF_SWING1_OFF[nStep];
            m_swingScript.m_attackRising = EF_SWING1_RISING[nStep];
            extraForce = EF_SWING1_FORCE[nStep];
            m_swingScript.SwingOn(EF_SWING1_DELAY[nStep] - atkSpeed, 2, 2, 20, 1, extraForce);
        }

        //突刺
        if (EF_THRUST_ENABLE[nStep])
        {
            m_thrustScript.m_attackRising = false;
            // The thrust uses fixed values: a base delay of 0.28 s and an extra force of 100.
            m_thrustScript.SwingOn(0.28f - atkSpeed, 4, 1,
                20, 1, 100);
        }

        m_unit.SetCurDir(direction);
        return useTime;
    }

    public override void CancelAtk()
    {
        base.CancelAtk();
        m_swingScript.SwingOff();
        m_thrustScript.SwingOff();
        CancelInvoke("atk4FogCallback");
    }



    /// <summary>
    /// Invoked by name from step 3; it passes 1 to OnFog, whereas UpdateStep calls OnFog with no
    /// argument.
    /// </summary>
    public void atk4FogCallback()
    {
        OnFog(1);
    }
}
