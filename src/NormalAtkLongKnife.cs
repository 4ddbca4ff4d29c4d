/*
 * Runs the long-knife normal-attack combo. UpdateStep plays the step's animations, faces the
 * target, pushes the unit forward, and starts up to three effects chosen by five-entry tables: the
 * main swing, a ground splash at step 1, and an extra large swing at step 3. All effect delays are
 * shortened by attack speed. CancelAtk stops all three effects.
 */
using UnityEngine;

public class NormalAtkLongKnife : NormalAtkBase
{
    //推进
    //                                                   拔刀      下劈       下砍       投       投
    private int[] ADD_RIGIDBODY_FORCE =                { 160,     130,        90,       0,       0 }; //当个攻击时添加的向前推力

    //挥砍效果
    private int[] EF_SWING1_FORCE =                    { 0, 0, 90, 0, 200 };
    /// <summary>
    /// With atkSpeed 0.1, step 1 passes 0.40 s to SwingOn.
    /// </summary>
    private float[] EF_SWING1_DELAY =                  { 0.15f, 0.50f, 0.50f, 0f, 0.4f }; //击中判定延迟时间

    /// <summary>
    /// Step 3 disables the main swing; that step uses the extra swing instead.
    /// </summary>
    private bool[] EF_SWING1_ENABLE =                  {  true,  true,  true, false, true };
    private Quaternion[] EF_SWING1_ROTATION =          { Quaternion.identity, Quaternion.Euler(0, 0, -90), Quaternion.Euler(0, 0, 180), Quaternion.Euler(0, 0, 160), Quaternion.Euler(0, 0, -20) };
    private Vector3[] EF_SWING1_OFF =                  { Vector3.up * 0.06f, Vector3.up * 0.1f, Vector3.up * 0.1f, Vector3.up * 0.1f, Vector3.up * 0.1f };
    private bool[] EF_SWING1_RISING =                  {       true,            true,                    false,                 false,              true};

    // totally roll back （Twice roll back）
    private bool[] EF_SPLASH_ENABLE =                  {    false,              true,                   false,                false,             false     };
    /// <summary>
    /// Each of these two tables has exactly one true entry: step 3 here and step 1 in
    /// EF_SPLASH_ENABLE.
    /// </summary>
    private bool[] EF_SWING_EX_ENABLE =                {    false,              false,                  false,                 true,             false     };

    //攻击
    public NormalAtkLongKnife()
    {
        m_weaponType = (int)eWeaponType.Weapon_Type_Dagger;
    }

    protected override float UpdateStep(int nStep)
    {
        float useTime = 0.0f;
        if (nStep < 0 || nStep > m_totalStep)
            return useTime;

        OnFog();

        //动画
        m_unit.PlayAnimationByName(ANIM_NAME[nStep], false);
        useTime = m_unit.GetAnimationTime(ANIM_NAME[nStep]);

        //武器额外动作
        if (EX_ANIM_NAME[nStep].Length > 0)
        {
            m_tmpAttack = m_unit.PlayAnimationQueued(EX_ANIM_NAME[nStep], QueueMode.CompleteOthers);
            m_tmpAttack.speed = 0.24f;
            // Player types triple the weapon animation speed to 0.72; other types stay at 0.24.
            if (m_chaType == enCharacterType.CHAR_TYPE_MYPLAYER || m_chaType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER)
            {
                m_tmpAttack.speed *= 3;
            }
            m_tmpAttack.layer = 1;
        }

        // Facing is applied before the direction is computed, and that direction is used only for
        // the push.
        m_unit.LookToTarget(m_target.transform);

        float atkSpeed = m_unit.GetAtkSpeed();

        //数值
        int extraForce = 0;

        //目标方向
        Vector3 direction = m_target.GetCurPos() - m_unit.GetCurPos();
        direction.y = 0;
        Vector3 atkDir = Vector3.Normalize(direction);

        //添加向前推力
        if (ADD_RIGIDBODY_FORCE[nStep] > 0)
        {
            m_unit.MoveWithNormalAtk(atkDir * ADD_RIGIDBODY_FORCE[nStep]);
        }
        
        //挥砍特效
        if (EF_SWING1_ENABLE[nStep])
        {
            m_efSwing1.localRotation = EF_SWING1_ROTATION[nStep];
            // Only a vertical offset is added; no right-axis offset is used here.
            m_efSwing1.position = m_transform.position + EF_SWING1_OFF[nStep];
            m_swingScript.m_attackRising = EF_SWING1_RISING[nStep];
            extraForce = EF_SWING1_FORCE[nStep];
            m_swingScript.SwingOn(EF_SWING1_DELAY[nStep] - atkSpeed, 2, 2, 20, 1, extraForce);
        }

        //震地特效
        if (EF_SPLASH_ENABLE[nStep])
        {
            m_splashScript.gameObject.GetComponent<Ef_Shake>().enabled = false;
            // The step-1 splash uses rising true, 0.1 and a base delay of 0.5 s.
            m_splashScript.m_attackRising = true;
            m_splashScript.SplashOn(true, 0.1f, 0.5f - atkSpeed);
        }

        if (EF_SWING_EX_ENABLE[nStep])
        {
            m_efSwingEx1.localRotation = Quaternion.Euler(0, 0, 160);
            // The extra swing's transform is set on every use: fixed rotation, 2.4× scale and 0.1
            // up, with extra force 120.
            m_efSwingEx1.localScale = Vector3.one * 2.4f;
            m_efSwingEx1.position = m_transform.position + Vector3.up * 0.1f;
            m_swingEx1Script.m_attackRising = true;
            m_swingEx1Script.SwingOn(0.36f - atkSpeed, 2, 2, 20, 1, 120);
        }
        return useTime;
    }

    public override void CancelAtk()
    {
        base.CancelAtk();

        m_swingScript.SwingOff();
        m_splashScript.SplashOff();
        m_swingEx1Script.SwingOff();
    }
}
