using UnityEngine;
using NewHeroProperty = GlobalDef.NewHeroProperty;

/// <summary>
/// A monster's numbers, read from its Monster table row: base properties by NewHeroProperty index,
/// buff bonuses on top, AI timing, drops and skills.
/// </summary>
public class EnemyProperty
{
    /// <summary>
    /// Must be set before parseData; every table read goes through it.
    /// </summary>
    public StaticMonster data;

    public int level;
    public string resname;
    public string tipResName;
    /// <summary>
    /// Three slots read from the columns skillid1 to skillid3. Resizing the array changes which
    /// columns are read.
    /// </summary>
    public int[] skillid = new int[3];

    public float idleTimeBeforeAtk;
    public float idleTimeAfterAtk;
    public float movDisAfterAtk;
    public float walkDisMin;
    public float walkDisMax;
    public float animSpeed = 1f;

    public int dropNum;
    public int dropExp;
    public int foodProbability;
    public int soulProbability;
    private int dropId;
    private DropStruct drops = new DropStruct();

    /// <summary>
    /// Indexed by NewHeroProperty and sized to MAX, so every value below MAX has a slot in each
    /// array.
    /// </summary>
    private float[] m_basePro = new float[(int)NewHeroProperty.MAX];
    private float[] m_curPro = new float[(int)NewHeroProperty.MAX];
    private float[] m_effectNum = new float[(int)NewHeroProperty.MAX];
    private float[] m_effectPercent = new float[(int)NewHeroProperty.MAX];

    public void parseData(int templateId)
    {
        level = data.getInt(templateId, "level");
        resname = data.getStr(templateId, "resname");
        tipResName = data.getStr(templateId, "tip_res");
        for (int i = 0; i < skillid.Length; i++)
        {
            skillid[i] = data.getInt(templateId, "skillid" + (i + 1));
        }

        // Cleared first, so properties the table does not set are 0 when a template is parsed
        // again.
        System.Array.Clear(m_basePro, 0, m_basePro.Length);
        m_basePro[(int)NewHeroProperty.PRO_ATTACK_INIT] = data.getFloat(templateId, "attack");
        m_basePro[(int)NewHeroProperty.PRO_DEF_INIT] = data.getFloat(templateId, "def");
        m_basePro[(int)NewHeroProperty.PRO_HP] = data.getFloat(templateId, "hp");
        m_basePro[(int)NewHeroProperty.PRO_HIT] = data.getFloat(templateId, "hit");
        m_basePro[(int)NewHeroProperty.PRO_ENDURE] = data.getFloat(templateId, "endure");
        m_basePro[(int)NewHeroProperty.PRO_CRIT] = data.getFloat(templateId, "crit");
        m_basePro[(int)NewHeroProperty.PRO_DODGE] = data.getFloat(templateId, "dodge");
        m_basePro[(int)NewHeroProperty.PRO_MOVSPD] = data.getFloat(templateId, "movspd");
        m_basePro[(int)NewHeroProperty.PRO_WALKSPD] = data.getFloat(templateId, "walkspd");
        // The AI id is stored as a float in the same array, so getMaxPro applies any bonus on that
        // index to it as well.
        m_basePro[(int)NewHeroProperty.PRO_AIID] = data.getInt(templateId, "ai_id");

        idleTimeBeforeAtk = data.getFloat(templateId, "idle_before_atk");
        idleTimeAfterAtk = data.getFloat(templateId, "idle_after_atk");
        movDisAfterAtk = data.getFloat(templateId, "mov_dis_after_atk");
        walkDisMin = data.getFloat(templateId, "walk_dis_min");
        walkDisMax = data.getFloat(templateId, "walk_dis_max");
        // The 1f initializer holds only until parseData assigns the table value.
        animSpeed = data.getFloat(templateId, "anim_speed");

        dropId = data.getInt(templateId, "drop_id");
        dropNum = data.getInt(templateId, "drop_num");
        dropExp = data.getInt(templateId, "exp");
        foodProbability = data.getInt(templateId, "food_probability");
        soulProbability = data.getInt(templateId, "soul_probability");
    }

    // 掉落包里随机一个掉落物品
    public int RockDropItem()
    {
        // A drop id of 0 or less means no drop package, and 0 is returned.
        if (dropId <= 0)
        {
            return 0;
        }
        return drops.GetItem(dropId).RockItem();
    }

    public float getMaxPro(int type)
    {
        // An out-of-range type returns 0 instead of throwing. The other accessors ignore it or
        // return 0 the same way.
        if (type < 0 || type >= m_basePro.Length)
        {
            return 0;
        }
        // The flat bonus is added first, then the percent scales the sum. For example, base 100,
        // +20 flat and +50% give 180.
        return (m_basePro[type] + m_effectNum[type]) * (1 + m_effectPercent[type] / 100f);
    }

    public void setMaxPro(int type, float value)
    {
        if (type >= 0 && type < m_basePro.Length)
        {
            // Sets only the base. Bonuses still apply on top when the max is read.
            m_basePro[type] = value;
        }
    }

    public float getCurPro(int type)
    {
        return (type >= 0 && type < m_curPro.Length) ? m_curPro[type] : 0;
    }

    public void setCurPro(int type, float value)
    {
        if (type >= 0 && type < m_curPro.Length)
        {
            m_curPro[type] = value;
        }
    }

    public void addEffectProNum(int type, float num)
    {
        if (type >= 0 && type < m_effectNum.Length)
        {
            // Bonuses accumulate and only ClearEffectPro resets them. Undoing one buff means
            // adding its negative amount.
            m_effectNum[type] += num;
        }
    }

    public void addEffectProPercent(int type, float num)
    {
        if (type >= 0 && type < m_effectPercent.Length)
        {
            // Whole percent units: 50 means +50%.
            m_effectPercent[type] += num;
        }
    }

    public float getAddEffectNum(int type)
    {
        return (type >= 0 && type < m_effectNum.Length) ? m_effectNum[type] : 0;
    }

    public float getAddEffectPercent(int type)
    {
        return (type >= 0 && type < m_effectPercent.Length) ? m_effectPercent[type] : 0;
    }

    public void ClearEffectPro()
    {
        System.Array.Clear(m_effectNum, 0, m_effectNum.Length);
        System.Array.Clear(m_effectPercent, 0, m_effectPercent.Length);
    }

    // 怪物没有默认加成, 只有buff加成
    public void defaultAddEffectProperty()
    {
    }

    //当前属性回满, 怒气清零
    public void InitCurData()
    {
        for (int i = 0; i < m_curPro.Length; i++)
        {
            // Each current value becomes its buffed maximum, so buffs count only if applied before
            // this call.
            m_curPro[i] = getMaxPro(i);
        }
        // SP is zeroed after the loop, overriding what the max formula gave it.
        m_curPro[(int)NewHeroProperty.PRO_SP] = 0;
    }
}
