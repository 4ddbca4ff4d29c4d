/*
 * Runs the dual-blade normal-attack combo. For a given step index, UpdateStep plays the body and
 * weapon animations, pushes the unit toward its target, faces it, and arms up to two swing hit
 * effects from parallel per-step tables. Each swing transform is placed relative to the unit and
 * given its table rotation and rising flag. It is then started through SwingOn with a delay
 * shortened by attack speed. CancelAtk turns both swings off after the base cancel.
 */
using UnityEngine;

public class NormalAtkDouble : NormalAtkBase
{
    //推进
    //                                                       拔刀斩     向下劈刀        向下斩击      向上挑        投技
    private int[] ADD_RIGIDBODY_FORCE = {120,                   120,                0,          150,           0};

    //swing1
    //                                             拔刀斩                   向下劈刀                  向下砍击                      向上挑                投技
    private bool[] EF_SWING1_ENABLE =       {         true,                         true,                      true,                       true,              true  };
    /// <summary>
    /// Swing 1 tables, one entry per step. Rotations become the localRotation of m_efSwing1, and
    /// offsets are added in world space to the unit's position.
    /// </summary>
    private Quaternion[] EF_SWING1_ROTATION = { Quaternion.Euler(0, 0, 180), Quaternion.Euler(0, 0, 340), Quaternion.Euler(0, 0, 90), Quaternion.Euler(-20, 0, -90), Quaternion.Euler(0, 0, 170) };
    private Vector3[] EF_SWING1_OFF = { Vector3.up * 0.06f, Vector3.up * 0.06f, Vector3.up * 0.14f, Vector3.up * 0.06f, Vector3.up * 0.06f };
    /// <summary>
    /// Copied into the swing script's m_attackRising for the step; swing 1 sets it true only at
    /// steps 2 and 4.
    /// </summary>
    private bool[] EF_SWING1_RISING =       {       false,                        false,                      true,                      false,                true };
    /// <summary>
    /// Base delay passed to SwingOn after subtracting attack speed, e.g. 0.30 - 0.1 = 0.20 for step
    /// 0.
    /// </summary>
    private float[] EF_SWING1_DELAY =       {      0.30f,                        0.20f,                     0.15f,                       0.11f,              0.35f};
    /// <summary>
    /// Extra force passed as SwingOn's last argument; it is non-zero only at steps 2 and 4.
    /// </summary>
    private int[] EF_SWING1_FORCE =         {       0,                              0,                      140,                        0,                  180 };
    /// <summary>
    /// Offset along the unit's right axis. At step 4, swing 1 shifts by -0.07 and swing 2 by +0.07.
    /// </summary>
    private float[] EF_SWING1_RIGHT_OFF =   {     0.0f,                            0.0f,                     0.0f,                        0f,               -0.07f };

    //SWING2
    //                                            拔刀斩                  向下劈刀                     向下砍击                  向上挑                投技
    private bool[] EF_SWING2_ENABLE =       {         true,                       true,                        true,                  false,                 true  };
    /// <summary>
    /// Swing 2 tables follow the same layout. Step 3 is disabled, so its identity rotation and zero
    /// offset are never read.
    /// </summary>
    private Quaternion[] EF_SWING2_ROTATION = { Quaternion.Euler(0, 0, -40), Quaternion.Euler(0, 0, 10), Quaternion.Euler(0, 0, 90), Quaternion.identity, Quaternion.Euler(0, 0, 10) };
    private Vector3[] EF_SWING2_OFF =       { Vector3.up * 0.08f, Vector3.up * 0.06f, Vector3.up * 0.16f, Vector3.zero, Vector3.up * 0.055f };
    private bool[] EF_SWING2_RISING =       {      false,                       false,                        true,                       false,                 true };
    private float[] EF_SWING2_DELAY =       {      0.6f,                        0.40f,                       0.31f,                          0f,                0.35f };
    private int[] EF_SWING2_FORCE =         {       100,                        100,                             80,                         0,                     0 };
    private float[] EF_SWING2_RIGHT_OFF =   {     0.0f,                            0.0f,                     0.0f,                        0f,                0.07f };

    //攻击
    public NormalAtkDouble()
    {
        m_weaponType = (int)eWeaponType.Weapon_Type_Blade;
    }

    protected override float UpdateStep(int nStep)
    {
        float useTime = 0.0f;
        if (nStep < 0 || nStep > m_totalStep)
            return useTime;

        OnFog();

        // Read once here; every swing delay below subtracts it.
        float atkSpeed = m_unit.GetAtkSpeed();

        //动画
        m_unit.PlayAnimationByName(ANIM_NAME[nStep], false);
        useTime = m_unit.GetAnimationTime(ANIM_NAME[nStep]);

        //武器额外动作
        if (EX_ANIM_NAME[nStep].Length > 0)
        {
            m_tmpAttack = m_unit.PlayAnimationQueued(EX_ANIM_NAME[nStep], QueueMode.CompleteOthers);
            // The weapon-layer speed is the same for every character type here, unlike the bow and
            // magic classes.
            m_tmpAttack.speed = 0.71999997f;
            m_tmpAttack.layer = 1;
        }

        //数值
        int extraForce = 0;

        //目标方向
        Vector3 direction = m_target.GetCurPos() - m_unit.GetCurPos();
        direction.y = 0;
        Vector3 atkDir = Vector3.Normalize(direction);

        //添加向前推力
        if (ADD_RIGIDBODY_FORCE[nStep] > 0)
        {
            // Only positive entries push, so steps 2 and 4 make no MoveWithNormalAtk call.
            m_unit.MoveWithNormalAtk(atkDir * ADD_RIGIDBODY_FORCE[nStep]);
        }

        m_unit.LookToTarget(m_target.transform); 

        //挥砍特效
        if (EF_SWING1_ENABLE[nStep])
        {
            m_efSwing1.localRotation = EF_SWING1_ROTATION[nStep];
            // Position = unit position + right axis × right offset + vertical offset. For example,
            // step 4 places swing 1 0.07 to the unit's left and 0.06 up.
            m_efSwing1.position = m_transform.position + m_transform.right * EF_SWING1_RIGHT_OFF[nStep] + EF_SWING1_OFF[nStep];
            m_swingScript.m_attackRising = EF_SWING1_RISING[nStep];
            extraForce = EF_SWING1_FORCE[nStep];
            m_swingScript.SwingOn(EF_SWING1_DELAY[nStep] - atkSpeed, 2, 2, 20, 1, extraForce);
        }

        if (EF_SWING2_ENABLE[nStep])
        {
            m_efSwing2.localRotation = EF_SWING2_ROTATION[nStep];
            m_efSwing2.position = m_transform.position + m_transform.right * EF_SWING2_RIGHT_OFF[nStep] + EF_SWING2_OFF[nStep];
            m_swingScript2.m_attackRising = EF_SWING2_RISING[nStep];
            // extraForce is overwritten for each swing, so each SwingOn gets its own table value.
            extraForce = EF_SWING2_FORCE[nStep];
            m_swingScript2.SwingOn(EF_SWING2_DELAY[nStep] - atkSpeed, 2, 2, 20, 1, extraForce);
        }

        m_unit.SetCurDir(atkDir);
        return useTime;
    }

    public override void CancelAtk()
    {
        base.CancelAtk();

        // Both swings are stopped even when the current step enabled only one.
        m_swingScript.SwingOff();
        m_swingScript2.SwingOff();
    }
}
