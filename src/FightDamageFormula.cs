using UnityEngine;
using GlobalDef;

/// <summary>
/// Battle damage: hit and dodge, block (parry), crit, then attack against defence. Rates are in
/// thousandths.
/// </summary>
public class FightDamageFormula
{
	private static FightDamageFormula _instance;
	public static FightDamageFormula Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new FightDamageFormula();
			}
			return _instance;
		}
	}

	//暴击伤害倍数
	public const float CRIT_FACTOR = 1.5f;

	//普通攻击伤害
	public int AttackDamage(Character atker, Character target, ref enHitType hitType)
	{
		return Damage(atker, target, atker.GetAttack(), ref hitType);
	}

	//技能伤害 = 攻击 * 百分比(parameter1) + 固定值(parameter2), 技能等级加成 10%/级
	public int SkillDamage(Character atker, Character target, int skillId, SkillData.EffectParam param, ref enHitType hitType)
	{
		int lv = SkillLevel(atker, skillId);
		float atk = atker.GetAttack() * param.parameter1 / 100f * (1 + (lv - 1) * 0.1f) + param.parameter2;
		return Damage(atker, target, atk, ref hitType);
	}

	//技能治疗
	public int SkillHeal(Character atker, int skillId, SkillData.EffectParam param)
	{
		int lv = SkillLevel(atker, skillId);
		float heal = atker.GetAttack() * param.parameter1 / 100f * (1 + (lv - 1) * 0.1f) + param.parameter2;
		// A heal is a negative hit.
		return -Mathf.Max(1, (int)heal);
	}

	private int SkillLevel(Character atker, int skillId)
	{
		SkillItem si = atker.GetSkillBySkillId(skillId);
		return si != null ? Mathf.Max(1, si.level) : 1;
	}

	private int Damage(Character atker, Character target, float atk, ref enHitType hitType)
	{
		hitType = enHitType.HIT_TYPE_NORMAL;
		// hit rate minus dodge rate decides whether the blow lands
		float hitRate = atker.GetHitRate() - target.GetDodgeRate();
		if (Random.Range(0f, 1f) >= hitRate)
		{
			hitType = enHitType.HIT_TYPE_DODGE;
			return 0;
		}
		if (Random.Range(0f, 1f) < target.GetParryRate())
		{
			hitType = enHitType.HIT_TYPE_BLOCK;
			return 0;
		}
		float damage = Mathf.Max(atk - target.GetDefense(), atk * 0.1f);
		if (Random.Range(0f, 1f) < atker.GetCritRate())
		{
			hitType = enHitType.HIT_TYPE_CRIT;
			damage *= CRIT_FACTOR;
		}
		return Mathf.Max(1, (int)damage);
	}
}
