/*
 * Runs the bow normal-attack combo step by step: UpdateStep plays the step's animation, pushes the
 * unit along the flattened direction to its target, turns it toward the target, and schedules an
 * OnBowAtk handler by name through Invoke. All per-step tables share one step index and hold five
 * entries. Each handler spawns the ef_attack_gj_1 effect, configures its Ef_Scattering component
 * while the object is inactive, then activates it.
 */
using UnityEngine;

public class NormalAtkBow : NormalAtkBase
{
    //推进
    private int[] ADD_RIGIDBODY_FORCE = { 0, -30, -30, -30, -30 };
    /// <summary>
    /// Used only for the two attendant character types; it differs from ADD_RIGIDBODY_FORCE only at
    /// step 0.
    /// </summary>
    private int[] ADD_RIGIDBODY_FORCE2 = { -30, -30, -30, -30, -30 };

    //ef弹道
    private float[] INVOKE_FUN_DELAY = { 0.3f, 0.7f, 0.8f, 0.8f, 0.8f }; 
    private float[] INVOKE_FUN_DELAY2 = { 0.3f, 0.7f, 0.8f, 0.8f, 0.8f };
    /// <summary>
    /// Names passed to Invoke, so each must exactly match a public method of this class. Steps 3
    /// and 4 use the handlers that set num to 2 and 3.
    /// </summary>
    private string[] INVOKE_FUN_NAME = { "OnBowAtk1", "OnBowAtk1", "OnBowAtk1", "OnBowAtk2", "OnBowAtk3" };
    private string[] INVOKE_FUN_NAME2 = { "OnBowAtk3", "OnBowAtk3", "OnBowAtk3", "OnBowAtk3", "OnBowAtk3" };

    //攻击
    public NormalAtkBow()
    {
        m_weaponType = (int)eWeaponType.Weapon_Type_Arrow;
    }

    protected override float UpdateStep(int nStep)
    {
        float useTime = 0.0f;
        if (nStep < 0 || nStep > m_totalStep)
            return useTime;

        OnFog();

        int[] forceArray = ADD_RIGIDBODY_FORCE;
        float[] delayArray = INVOKE_FUN_DELAY;
        string[] funArray = INVOKE_FUN_NAME;

        // Attendants swap all three tables together, so force, delay and handler stay matched.
        if (m_chaType == enCharacterType.CHAR_TYPE_ATTENDANT
            || m_chaType == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT)
        {
            forceArray = ADD_RIGIDBODY_FORCE2;
            delayArray = INVOKE_FUN_DELAY2;
            funArray = INVOKE_FUN_NAME2;
        }

        //动画
        m_unit.PlayAnimationByName(ANIM_NAME[nStep], false);
        useTime = m_unit.GetAnimationTime(ANIM_NAME[nStep]);


        //武器额外动作
        if (EX_ANIM_NAME[nStep].Length > 0)
        {
            m_tmpAttack = m_unit.PlayAnimationQueued(EX_ANIM_NAME[nStep], QueueMode.CompleteOthers);
            m_tmpAttack.speed = 0.24f;
            if (m_chaType == enCharacterType.CHAR_TYPE_MYPLAYER || m_chaType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER)
            {
                // Player types triple the weapon animation speed from 0.24 to 0.72.
                m_tmpAttack.speed *= 3;
            }
            m_tmpAttack.layer = 1;
        }
        float atkSpeed = m_unit.GetAtkSpeed();

        //目标方向
        Vector3 direction = m_target.GetCurPos() - m_unit.GetCurPos();
        // Zeroing y keeps the push and facing horizontal. If both positions share x and z,
        // Normalize returns a zero vector and no movement results.
        direction.y = 0;
        Vector3 atkDir = Vector3.Normalize(direction);

        //添加向前推力
        if (forceArray[nStep] != 0)
        {
            m_unit.MoveWithNormalAtk(atkDir * forceArray[nStep]);
        }

        m_unit.LookToTarget(m_target.transform);
        //特效（经过时间）
        Invoke(funArray[nStep], delayArray[nStep] - atkSpeed);

        m_unit.SetCurDir(atkDir);
        return useTime;
    }

    /// <summary>
    /// m_user, m_param[0] and num are set while the object is inactive, so they are in place before
    /// it becomes active. The other two handlers differ only in m_param[0] and num.
    /// </summary>
    public void OnBowAtk1()
    {
        Transform ef1 = PrefabManager.Instance().Spawn("ef_attack_gj_1", m_unit.GetCurPos() + Vector3.up * 0.05f, m_unit.GetCurRotation());
        SafeGameObject.SetActiveSafe(ef1.gameObject, false);
        ef1.GetComponent<Ef_Scattering>().m_user = m_unit.myTransform;
        ef1.GetComponent<Ef_Scattering>().m_param[0] = 0;
        ef1.GetComponent<Ef_Scattering>().num = 1;
        SafeGameObject.SetActiveSafe(ef1.gameObject, true);

        // Removes every still-pending Invoke of this method on this component.
        CancelInvoke("OnBowAtk1");
    }

    public void OnBowAtk2()
    {
        Transform ef1 = PrefabManager.Instance().Spawn("ef_attack_gj_1", m_unit.GetCurPos() + Vector3.up * 0.05f, m_unit.GetCurRotation());
        SafeGameObject.SetActiveSafe(ef1.gameObject, false);
        ef1.GetComponent<Ef_Scattering>().m_user = m_unit.myTransform;
        ef1.GetComponent<Ef_Scattering>().m_param[0] = 1;
        ef1.GetComponent<Ef_Scattering>().num = 2;
        SafeGameObject.SetActiveSafe(ef1.gameObject, true);

        CancelInvoke("OnBowAtk2");
    }

    public void OnBowAtk3()
    {
        Transform ef1 = PrefabManager.Instance().Spawn("ef_attack_gj_1", m_unit.GetCurPos() + Vector3.up * 0.05f, m_unit.GetCurRotation());
        SafeGameObject.SetActiveSafe(ef1.gameObject, false);
        ef1.GetComponent<Ef_Scattering>().m_user = m_unit.myTransform;
        ef1.GetComponent<Ef_Scattering>().m_param[0] = 1;
        ef1.GetComponent<Ef_Scattering>().num = 3;
        SafeGameObject.SetActiveSafe(ef1.gameObject, true);

        CancelInvoke("OnBowAtk3");
    }

    public void OnGeneralAtk()
    {
        Transform ef1 = PrefabManager.Instance().Spawn("ef_atk_general_bow", m_unit.GetCurPos() + Vector3.up * 0.05f, m_unit.GetCurRotation());
        SafeGameObject.SetActiveSafe(ef1.gameObject, false);
        ef1.GetComponent<Ef_BulletArrowMulti>().m_user = m_unit.myTransform;
        ef1.GetComponent<Ef_BulletArrowMulti>().m_param[0] = 0;
        ef1.GetComponent<Ef_BulletArrowMulti>().m_param[1] = 60;
        SafeGameObject.SetActiveSafe(ef1.gameObject, true);
    }

    public override void CancelAtk()
    {
        base.CancelAtk();
        CancelInvoke("OnBowAtk3");
    }
}
