/*
 * An enemy with a visible shield. On each hit it shows a shield effect if buff 450020 is present,
 * then defers to the base hit logic. Its shield skill exists only when its data holds more than
 * one skill. Without that skill its walk distance is 0. Trigger contacts are passed to ProcessHit
 * unless it is dead or invincible.
 */
using UnityEngine;

public class ShieldMonster : Enemy
{
    private const int SHIELD_BUFF_ID = 450020;
    private Transform m_shieldEffect;
    private Transform m_shieldEffectEnd;

    protected override void Awake()
    {
        base.Awake();
    }

    protected override void Start()
    {
        base.Start();
    }

    void OnEnable()
    {
        if (false == IsDead())
        {
            PlayAnimationByName("idle", false);
            ShowShadow();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (IsDead() || invincible)
        {
            return;
        }
        ProcessHit(other.transform);
    }

    public override bool OnHit(int hp, GlobalDef.enHitType type, Character attacker, bool isSkill)
    {
        // A new shield effect instance is spawned on every hit while the buff is present.
        if(HasBuffer(SHIELD_BUFF_ID))
        {
            PlayShieldEffect();
        }
        return base.OnHit(hp, type, attacker, isSkill);
    }

    public override SkillItem GetShieldSkill()
    {
        // With zero or one skill this returns null. Otherwise it returns m_data.GetCanUseSkill(1,
        // 2).
        int skillCount = m_data.GetSkillCount();
        if (skillCount > 1)
        {
            return m_data.GetCanUseSkill(1, 2);
        }
        return null;
    }

    /// <summary>
    /// Example: with no shield skill it returns 0, so the monster does not walk. With one, it
    /// returns the base walk distance.
    /// </summary>
    public override float GetWalkDis()
    {
        float walkDis = 0;
        SkillItem si = GetShieldSkill();
        if (si != null)
        {
            walkDis = base.GetWalkDis();
        }
        return walkDis;
    }

    public override void PlayShieldEffect()
    {
        // The effect faces opposite to the monster's forward and is parented so it follows the
        // monster.
        Quaternion q = Quaternion.LookRotation(-m_transform.forward);
        m_shieldEffect = PrefabManager.Instance().Spawn("skill_monshield1",m_transform.position,q);
        m_shieldEffect.transform.parent = m_transform;
        SafeGameObject.SetActiveSafe(m_shieldEffect.gameObject, true);
    }

    public override void PlayShieldEffectEnd()
    {
        Quaternion q = Quaternion.LookRotation(-m_transform.forward);
        m_shieldEffectEnd = PrefabManager.Instance().Spawn("skill_monshield1_jieshu",GetCurPos(),q);
        if (m_shieldEffectEnd)
        {
            m_shieldEffectEnd.transform.parent = myTransform;
            SafeGameObject.SetActiveSafe(m_shieldEffectEnd.gameObject, true);
        }
    }

    public void DestroyShieldEffect()
    {
    }
}
