/*
 * Describes one treasure template. Parse loads its attack, HP and defence bonuses plus a source
 * and replacement skill ID from the static treasure table, and the getters read text and icon
 * names from the same row. Parse must run before GetAddProDict or CalculateProFight, since both
 * rely on the three bonus entries it adds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureItem
{
	int templateID;
	public int myID
	{
		get
		{
			return templateID;
		}
	}

	public int srcSkillID;
	public int newSkillID;

	Dictionary<GlobalDef.NewHeroProperty, int> m_addProDict = new Dictionary<GlobalDef.NewHeroProperty, int>();

	public void Parse(int _id)
	{
		templateID = _id;
		// Clearing first lets Parse run again on the same object without Add throwing on an
		// existing key.
		m_addProDict.Clear();

		int atk = StaticTreasure.Instance().getInt(templateID, "treasure_atk");
		m_addProDict.Add(GlobalDef.NewHeroProperty.PRO_ATTACK_INIT, atk);
		int hp = StaticTreasure.Instance().getInt(templateID, "treasure_hp");
		m_addProDict.Add(GlobalDef.NewHeroProperty.PRO_HP, hp);
		int def = StaticTreasure.Instance().getInt(templateID, "treasure_def");
		m_addProDict.Add(GlobalDef.NewHeroProperty.PRO_DEF_INIT, def);

		srcSkillID = StaticTreasure.Instance().getInt(templateID, "skill_id1");
		newSkillID = StaticTreasure.Instance().getInt(templateID, "skill_id2");
	}

	public string GetName()
	{
		return TextDataManager.GetStrFromStaticData(StaticTreasure.Instance(),templateID, "name");
	}

	public string GetDescribe()
	{
		return TextDataManager.GetStrFromStaticData(StaticTreasure.Instance(),templateID, "describe");
	}

    public string GetUnlockCondition()
    {
        return TextDataManager.GetStrFromStaticData(StaticTreasure.Instance(), templateID, "unlock");
    }

    public string GetIcon()
    {
        return StaticTreasure.Instance().getStr(templateID, "icon");
    }

	public string GetFrameName()
	{
		// Returns a format string, not a file path: the {0:d2} slot takes a frame number padded to
		// two digits, so frame 3 becomes _03.
		return "Png/Treasure/" + StaticTreasure.Instance().getStr(templateID, "icon1") + "_{0:d2}";
	}

	public Dictionary<GlobalDef.NewHeroProperty, int> GetAddProDict()
	{
		return m_addProDict;
	}

	public int CalculateProFight()
	{
		float atkScale = StaticGlobal_parameter.Instance().getFloat(850009, "parameter");
		float hpScale = StaticGlobal_parameter.Instance().getFloat(850011, "parameter");
		float defScale = StaticGlobal_parameter.Instance().getFloat(850010, "parameter");

		float fight = m_addProDict[GlobalDef.NewHeroProperty.PRO_ATTACK_INIT] * atkScale
			+ m_addProDict[GlobalDef.NewHeroProperty.PRO_DEF_INIT] * defScale
			+ m_addProDict[GlobalDef.NewHeroProperty.PRO_HP] * hpScale;

		// The weighted sum is truncated toward zero. For example, attack 100 × 1.5 + defence 50 ×
		// 2 + HP 1000 × 0.1 gives 350.
		return (int)fight;
	}
}
