using UnityEngine;
using System.Collections.Generic;
using NewHeroProperty = GlobalDef.NewHeroProperty;

//角色数据基类: 属性, 技能, buff
public class CharacterData
{
    protected SkillManager skillMrg = new SkillManager();
    protected BufferController m_bufferController;
    public int selectIdx;

    /// <summary>
    /// These four arrays are indexed by NewHeroProperty and are all MAX long. The accessors below
    /// return 0 or ignore the write for an out-of-range type.
    /// </summary>
    protected float[] m_basePro = new float[(int)NewHeroProperty.MAX];
    protected float[] m_curPro = new float[(int)NewHeroProperty.MAX];
    protected float[] m_effectNum = new float[(int)NewHeroProperty.MAX];
    protected float[] m_effectPercent = new float[(int)NewHeroProperty.MAX];

    public CharacterData()
    {
    }

    public virtual void parseData(int templateId)
    {
    }

    /// <summary>
    /// The order matters. Bonuses are rebuilt first, then current values are filled from the new
    /// max, then cooldowns are reset.
    /// </summary>
    public void Init()
    {
        refreshProperty();
        refreshCurProperty();
        ResetAllSkillsCD();
    }

    public void Update()
    {
        if (m_bufferController != null)
        {
            m_bufferController.Update();
        }
    }

    #region 属性
    public virtual int GetLevel() { return 1; }

    public virtual float getMaxPro(int type)
    {
        if (type < 0 || type >= m_basePro.Length)
        {
            return 0;
        }
        // Max is (base + flat) * (1 + percent / 100). Base 100, flat 20 and percent 50 give 180.
        return (m_basePro[type] + m_effectNum[type]) * (1 + m_effectPercent[type] / 100f);
    }

    /// <summary>
    /// This writes only the base value. Flat and percent bonuses are still applied when the max is
    /// read.
    /// </summary>
    public virtual void setMaxPro(int type, float value)
    {
        if (type >= 0 && type < m_basePro.Length)
        {
            m_basePro[type] = value;
        }
    }

    public virtual float getCurPro(int type)
    {
        if (type < 0 || type >= m_curPro.Length)
        {
            return 0;
        }
        return m_curPro[type];
    }

    public virtual void setCurPro(int type, float value)
    {
        if (type >= 0 && type < m_curPro.Length)
        {
            m_curPro[type] = value;
        }
    }

    public float getMaxHP()
    {
        return getMaxPro((int)NewHeroProperty.PRO_HP);
    }

    public virtual void addEffectProNum(int type, float num)
    {
        if (type >= 0 && type < m_effectNum.Length)
        {
            m_effectNum[type] += num;
        }
    }

    public virtual void addEffectProPercent(int type, float num)
    {
        if (type >= 0 && type < m_effectPercent.Length)
        {
            m_effectPercent[type] += num;
        }
    }

    public virtual float getAddEffectNum(int type)
    {
        return (type >= 0 && type < m_effectNum.Length) ? m_effectNum[type] : 0;
    }

    public virtual float getAddEffectPercent(int type)
    {
        return (type >= 0 && type < m_effectPercent.Length) ? m_effectPercent[type] : 0;
    }

    //重新计算属性: 清掉加成, 再加上buff效果
    public virtual void refreshProperty()
    {
        // Bonuses are cleared before the buffs add theirs back, so calling this again does not
        // stack them.
        System.Array.Clear(m_effectNum, 0, m_effectNum.Length);
        System.Array.Clear(m_effectPercent, 0, m_effectPercent.Length);
        refreshBufEffect();
    }

    //当前属性回满, 怒气清零
    public virtual void refreshCurProperty()
    {
        for (int i = 0; i < m_curPro.Length; i++)
        {
            // Every property starts at its max, including SP, which is then set back to 0.
            m_curPro[i] = getMaxPro(i);
        }
        m_curPro[(int)NewHeroProperty.PRO_SP] = 0;
    }
    #endregion

    #region 独立属性
    public virtual float GetIdleTimeBeforeAtk() { return 0; }
    public virtual float GetIdleTimeAfterAtk() { return 0; }
    public virtual float GetMovDisAfterAtk() { return 0; }
    public virtual float GetWalkDis() { return 0; }
    public virtual int GetDropCount() { return 0; }
    public virtual int GetExp() { return 0; }
    public virtual int GetFoodProbability() { return 0; }
    public virtual int GetSoulProbability() { return 0; }
    public virtual int RockDropItem() { return 0; }
    public virtual string GetResName() { return string.Empty; }
    public virtual string GetTipPicResName() { return string.Empty; }
    public virtual float GetAnimSpeed(string animName) { return 1; }
    public virtual string GetAnimName(string animName) { return animName; }
    /// <summary>
    /// The AI step id is stored as a property value and truncated to int.
    /// </summary>
    public virtual int GetAIStepID() { return (int)getMaxPro((int)NewHeroProperty.PRO_AIID); }
    public virtual int GetTransformationType() { return 0; }
    public virtual int GetTransformationStepHp(int idx) { return 0; }
    public virtual int GetTransformationStepID(int idx) { return 0; }
    public virtual bool IsNeedDeadCount() { return true; }
    #endregion

    #region 技能
    public SkillManager GetSkillManager()
    {
        return skillMrg;
    }

    public int GetSkillCount()
    {
        return skillMrg.count();
    }

    public float GetNormalAtkDis()
    {
        // Skill index 0 is taken as the normal attack. Without it, the range is 0.
        SkillItem skill = skillMrg.getSkillByIdx(0);
        return skill != null ? skill.GetRange() : 0;
    }

    public void ResetAllSkillsCD()
    {
        for (int i = 0; i < skillMrg.count(); i++)
        {
            skillMrg.getSkillByIdx(i).ResetCD();
        }
    }

    public SkillItem getUseSkillByTemplateID(int templateID)
    {
        for (int i = 0; i < skillMrg.count(); i++)
        {
            SkillItem skill = skillMrg.getSkillByIdx(i);
            if (skill.templateID == templateID)
            {
                return skill;
            }
        }
        return null;
    }

    //[start, end) 范围内可用技能, end<=start 表示全部
    private List<SkillItem> GetReadySkills(int start, int end, int[] loseIds)
    {
        List<SkillItem> ret = new List<SkillItem>();
        int cnt = skillMrg.count();
        // End at or below start, as in (0, 0), means the whole list. An end past count is cut at
        // count.
        if (end <= start)
        {
            start = 0;
            end = cnt;
        }
        for (int i = start; i < end && i < cnt; i++)
        {
            SkillItem skill = skillMrg.getSkillByIdx(i);
            if (skill == null || !skill.IsReady())
            {
                continue;
            }
            // Skills whose templateID is listed in loseIds are left out.
            if (loseIds != null && System.Array.IndexOf(loseIds, skill.templateID) >= 0)
            {
                continue;
            }
            ret.Add(skill);
        }
        return ret;
    }

    //优先级最高的可用技能
    private static SkillItem PickBest(List<SkillItem> list)
    {
        SkillItem best = null;
        // The walk goes backward with >=, so on equal priority the lowest index wins. An empty
        // list returns null.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (best == null || list[i].priority >= best.priority)
            {
                best = list[i];
            }
        }
        return best;
    }

    public SkillItem GetCanUseSkill()
    {
        return GetCanUseSkill(0, 0);
    }

    public SkillItem GetCanUseSkill(int start, int end)
    {
        return PickBest(GetReadySkills(start, end, null));
    }

    public SkillItem GetRandomCanUseSkill(int start, int end)
    {
        List<SkillItem> list = GetReadySkills(start, end, null);
        if (list.Count == 0)
        {
            return null;
        }
        // The int overload of Random.Range excludes its max, so each ready skill has equal odds.
        return list[Random.Range(0, list.Count)];
    }

    public SkillItem GetCanUseSkillLoseIds(int[] skillIDs)
    {
        return PickBest(GetReadySkills(0, 0, skillIDs));
    }
    #endregion

    #region buff
    public BufferController GetBufferController
    {
        get { return m_bufferController; }
    }

    public void InitBuffController(Character owner)
    {
        // Until this runs, buff calls do nothing and buff queries return false or null.
        m_bufferController = new BufferController(this, owner);
    }

    public void AddBuffByID(int bufferID, Transform fx, Transform atkCollider, int skillLv, Character atker)
    {
        if (m_bufferController != null)
        {
            m_bufferController.AddBuffByID(bufferID, fx, atkCollider, skillLv, atker);
        }
    }

    public void RemoveBuffByID(int bufferID)
    {
        if (m_bufferController != null)
        {
            m_bufferController.RemoveBuffByID(bufferID);
        }
    }

    public void RemoveAllBuffer(bool isDead)
    {
        if (m_bufferController != null)
        {
            m_bufferController.RemoveAllBuffer(isDead);
        }
    }

    public bool HasBuffer(int bufferID)
    {
        return m_bufferController != null && m_bufferController.HasBuffer(bufferID);
    }

    public bool HasBuffState(int state)
    {
        return m_bufferController != null && m_bufferController.HasBuffState(state);
    }

    public bool HasBuffState(System.Enum state)
    {
        // The enum is converted to its int value, so any enum whose values match the buff state
        // ids can be passed.
        return HasBuffState(System.Convert.ToInt32(state));
    }

    public BufferParams getStateParam(int state)
    {
        return m_bufferController != null ? m_bufferController.getStateParam(state) : null;
    }

    public BufferParams getStateParam(System.Enum state)
    {
        return getStateParam(System.Convert.ToInt32(state));
    }

    //把buff的属性加成加到角色上
    public void refreshBufEffect()
    {
        if (m_bufferController != null)
        {
            m_bufferController.refreshBufEffect();
        }
    }
    #endregion
}
