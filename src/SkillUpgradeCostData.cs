/*
 * Looks up a skill's upgrade cost from one of two static tables and wraps it in a CostParam. IsMax
 * performs the same lookup and defers to the result.
 */
using UnityEngine;

public class SkillUpgradeCostData
{
    /// <summary>
    /// 获取技能升级消耗
    /// </summary>
    public static CostParam GetData(int skillID, int level, bool isHero = true)
    {
        
        CostParam cp = new CostParam();
        int key = -1;

        // Hero table rows are keyed by skill and level together, so skill 12 at level 3 gives key
        // 1203. The other table is keyed by level alone, so there skillID only fills cp.id.
        if (isHero)
        {
            key = skillID * 100 + level;
            cp.id = skillID;
            cp.money1 = StaticSkilllevel.Instance().getInt(key, "money1");
            cp.money2 = StaticSkilllevel.Instance().getInt(key, "money2");
            cp.unlockLevel = StaticSkilllevel.Instance().getInt(key, "hero_level");
        }
        else
        {
            key = level;
            cp.id = skillID;
            cp.money1 = StaticHero_skilllevel.Instance().getInt(key, "money1");
            cp.money2 = StaticHero_skilllevel.Instance().getInt(key, "money2");
            cp.unlockLevel = StaticHero_skilllevel.Instance().getInt(key, "hero_level");
        }

        return cp;
    }

    public static bool IsMax(int skillID, int level, bool isHero)
    {
        CostParam cp = GetData(skillID, level, isHero);

        return cp.IsMax();
    }
}
