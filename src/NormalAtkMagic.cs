/*
 * Runs the magic normal-attack combo. UpdateStep plays the step's animations, pushes the unit
 * along the flattened target direction, faces the target, and schedules a shooting handler by name
 * with Invoke. Ordinary units fire OnMagicShoot handlers that spawn the effect name returned by
 * GetMagicAtkEf, and skip the shot if it is null or empty. Attendant types use fixed general-magic
 * prefabs instead. Each handler sets the owner and parameters on Ef_base while the object is
 * inactive, then activates it.
 */
using UnityEngine;

public class NormalAtkMagic : NormalAtkBase
{
    //推进
    //                                              横扫1  横扫2  火焰 上挑  雷电
    private int[] ADD_RIGIDBODY_FORCE = {10, 10, 10, -60, 80};
    /// <summary>
    /// Attendant push table. It matches ADD_RIGIDBODY_FORCE entry for entry: step 3's -60 moves the
    /// unit away from the target and step 4's 80 moves it toward the target.
    /// </summary>
    private int[] ADD_RIGIDBODY_FORCE2 = {10, 10, 10, -60, 80};

    /// <summary>
    /// Invoke names, each of which must exactly match a public method of this class. Step 0 uses
    /// OnMagicShoot2 and step 3 uses OnMagicShoot3.
    /// </summary>
    private string[] INVOKE_FUN_NAME = { "OnMagicShoot2", "OnMagicShoot1", "OnMagicShoot1", "OnMagicShoot3", "OnMagicShoot1" };
    /// <summary>
    /// Attendant handlers: OnGeneralMagic2 at step 3 and OnGeneralMagic1 everywhere else.
    /// </summary>
    private string[] INVOKE_FUN_NAME2 = { "OnGeneralMagic1", "OnGeneralMagic1", "OnGeneralMagic1", "OnGeneralMagic2", "OnGeneralMagic1" };
    /// <summary>
    /// Base delay before the handler runs, minus attack speed. Step 3 with atkSpeed 0.2 fires after
    /// 0.3 s.
    /// </summary>
    private float[] INVOKE_FUN_DELAY = {0.2f, 0.4f, 0.3f, 0.5f, 0.3f };
    private float[] INVOKE_FUN_DELAY2 = {0.2f, 0.4f, 0.3f, 0.5f, 0.3f };

    //攻击
    public NormalAtkMagic()
    {
        m_weaponType = (int)eWeaponType.Weapon_Type_Magic;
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
                m_tmpAttack.speed *= 3;
            }
            m_tmpAttack.layer = 1;
        }
        float atkSpeed = m_unit.GetAtkSpeed();


        //目标方向
        Vector3 direction = m_target.GetCurPos() - m_unit.GetCurPos();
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

        // Facing is applied again after scheduling. The handler reads the unit's rotation when it
        // actually fires.
        m_unit.LookToTarget(m_target.transform);

        m_unit.SetCurDir(atkDir);
        return useTime;
    }

    public void OnMagicShoot1()
    {
        string eff = m_unit.GetMagicAtkEf();
        // With no effect name the shot is skipped silently; the other two shoot handlers do the
        // same.
        if (string.IsNullOrEmpty(eff))
        {
            return;
        }
        Transform ef1 = PrefabManager.Instance().Spawn(eff, m_unit.GetCurPos(), m_unit.GetCurRotation());
        SafeGameObject.SetActiveSafe(ef1.gameObject, false);
        ef1.GetComponent<Ef_base>().m_user = m_unit.myTransform;
        ef1.GetComponent<Ef_base>().m_param[0] = 0;
        SafeGameObject.SetActiveSafe(ef1.gameObject, true);
    }

    public void OnMagicShoot2()
    {
        string skillName = m_unit.GetMagicAtkEf();
        if (string.IsNullOrEmpty(skillName))
            return;
        Transform ef1 = PrefabManager.Instance().Spawn(skillName, m_unit.GetCurPos(), m_unit.GetCurRotation());
        SafeGameObject.SetActiveSafe(ef1.gameObject, false);
        ef1.GetComponent<Ef_base>().m_user = m_unit.myTransform;
        // Differs from OnMagicShoot1 only by setting m_param[0] to 1; OnMagicShoot3 matches this
        // handler.
        ef1.GetComponent<Ef_base>().m_param[0] = 1;
        SafeGameObject.SetActiveSafe(ef1.gameObject, true);
    }

    public void OnMagicShoot3()
    {
        string skillName = m_unit.GetMagicAtkEf();
        if (string.IsNullOrEmpty(skillName))
            return;
        Transform ef1 = PrefabManager.Instance().Spawn(skillName, m_unit.GetCurPos(), m_unit.GetCurRotation());
        SafeGameObject.SetActiveSafe(ef1.gameObject, false);
        ef1.GetComponent<Ef_base>().m_user = m_unit.myTransform;
        ef1.GetComponent<Ef_base>().m_param[0] = 1;
        SafeGameObject.SetActiveSafe(ef1.gameObject, true);
    }

    public void OnGeneralMagic1()
    {
        Transform ef1 = PrefabManager.Instance().Spawn("ef_atk_general_magic1", m_unit.GetCurPos(), m_unit.GetCurRotation());
        SafeGameObject.SetActiveSafe(ef1.gameObject, false);
        ef1.GetComponent<Ef_base>().m_user = m_unit.myTransform;
        ef1.GetComponent<Ef_base>().m_param[0] = 0;
        // Also sets m_param[1] to 60, in addition to m_param[0].
        ef1.GetComponent<Ef_base>().m_param[1] = 60;
        SafeGameObject.SetActiveSafe(ef1.gameObject, true);
    }

    public void OnGeneralMagic2()
    {
        // Spawns at GetTargetPos rather than at the unit's own position.
        Transform ef1 = PrefabManager.Instance().Spawn("ef_atk_general_magic2", m_unit.GetTargetPos(), m_unit.GetCurRotation());
        SafeGameObject.SetActiveSafe(ef1.gameObject, false);
        ef1.GetComponent<Ef_base>().m_user = m_unit.myTransform;
        ef1.GetComponent<Ef_base>().m_param[0] = 1;
        SafeGameObject.SetActiveSafe(ef1.gameObject, true);
    }

    public override void CancelAtk()
    {
        base.CancelAtk();
        // Every name from both Invoke tables is cancelled, so no shot fires after the attack is
        // cut off.
        CancelInvoke("OnMagicShoot1");
        CancelInvoke("OnMagicShoot2");
        CancelInvoke("OnMagicShoot3");
        CancelInvoke("OnGeneralMagic1");
        CancelInvoke("OnGeneralMagic2");
    }
}
