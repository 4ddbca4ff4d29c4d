using System.IO;
using UnityEngine;
using Xunit;
using NewHeroProperty = GlobalDef.NewHeroProperty;

// Fighters: an attack lowers HP by the damage formula, a state refuses a transition it may not make, a skill's cooldown blocks a second use,
// an enemy's AI walks it to the player and attacks, an enemy in reach takes the combo's next step, the evade's push moves the player.
[Collection("PlayerPrefs")]
public class FighterTests
{
	public FighterTests()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "fighter_" + System.Guid.NewGuid().ToString("N"));
	}

	static Character NewFighter(float attack, float defense, float hp)
	{
		Character c = new GameObject("fighter").AddComponent<Character>();
		c.m_data = new CharacterData();
		c.m_data.setMaxPro((int)NewHeroProperty.PRO_ATTACK_INIT, attack);
		c.m_data.setMaxPro((int)NewHeroProperty.PRO_DEF_INIT, defense);
		c.m_data.setMaxPro((int)NewHeroProperty.PRO_HP, hp);
		c.m_data.setMaxPro((int)NewHeroProperty.PRO_HIT, 1000);
		c.m_data.Init();
		c.m_data.InitBuffController(c);
		return c;
	}

	[Fact]
	public void AttackLowersHpByTheFormula()
	{
		Character atker = NewFighter(120, 10, 500);
		Character target = NewFighter(50, 20, 500);
		GlobalDef.enHitType hitType = GlobalDef.enHitType.HIT_TYPE_NONE;
		int damage = FightDamageFormula.Instance.AttackDamage(atker, target, ref hitType);
		// sure hit, no parry, no crit: attack minus defence
		Assert.Equal(GlobalDef.enHitType.HIT_TYPE_NORMAL, hitType);
		Assert.Equal(100, damage);
		target.OnHit(damage, hitType, atker, false);
		Assert.Equal(400f, target.GetDataCurPro((int)NewHeroProperty.PRO_HP));
	}

	[Fact]
	public void ShackledFighterRefusesAttackButMayDie()
	{
		Stat_ShacklesAction shackles = new Stat_ShacklesAction(new GameObject("fighter").AddComponent<Stat_StateManager>());
		Assert.False(shackles.CanTransition(enStat.STAT_ACTION_ATK));
		Assert.True(shackles.CanTransition(enStat.STAT_ACTION_DEAD));
	}

	[Fact]
	public void SkillCooldownBlocksASecondUse()
	{
		SkillItem skill = new SkillItem(430001);
		Assert.True(skill.IsReady());
		skill.OnSkill();
		Assert.False(skill.IsReady());
		PlayerLoop.Wait(skill.GetCD() + 0.1f);
		Assert.True(skill.IsReady());
	}

	// The monster's behaviour tree (its AI tasks) moves it towards the player and uses its skill in range.
	[Fact]
	public void EnemyAiMovesToThePlayerAndAttacksInRange()
	{
		DungeonDataManager.LoadAllData();
		Program.Boot(false);
		BattleJobsTests.EnterLevel(360001);
		Enemy[] enemies = EnemyCtrl.instance.GetExistingEnemies().ToArray();
		Vector3 start = Game.myPlayer.GetCurPos();
		float[] dis = System.Array.ConvertAll(enemies, e => Vector3.Distance(e.GetCurPos(), start));
		float hp = Game.myPlayer.GetDataCurPro((int)NewHeroProperty.PRO_HP);
		for (int i = 0; i < 600 && Game.myPlayer.GetDataCurPro((int)NewHeroProperty.PRO_HP) >= hp; i++)
			PlayerLoop.Wait(0.1f);
		Assert.Contains(enemies, e => Vector3.Distance(e.GetCurPos(), start) < dis[System.Array.IndexOf(enemies, e)]);
		Assert.True(Game.myPlayer.GetDataCurPro((int)NewHeroProperty.PRO_HP) < hp);
	}

	// An enemy within reach: when a combo step's clip ends the re-armed attack collider starts the next step
	// (attack2 after attack1) on the same target, and that step's swing lands before its clip ends.
	[Fact]
	public void ComboAdvancesToTheNextStepAndItsHitLands()
	{
		DungeonDataManager.LoadAllData();
		Program.Boot(false);
		BattleJobsTests.EnterLevel(360001);
		Animation anim = Game.myPlayer.m_animation;
		for (int i = 0; i < 900 && !anim.IsPlaying("attack1"); i++)
			PlayerLoop.Step(1);
		Character target = Game.myPlayer.target;
		for (int i = 0; i < 100 && !anim.IsPlaying("attack2"); i++)
			PlayerLoop.Step(1);
		Assert.Equal(enStat.STAT_ACTION_ATK, Game.myPlayer.GetCurActionState());
		Assert.Same(target, Game.myPlayer.target);
		float hp = target.GetDataCurPro((int)NewHeroProperty.PRO_HP);
		for (int i = 0; i < 100 && anim.IsPlaying("attack2"); i++)
			PlayerLoop.Step(1);
		Assert.True(target.GetDataCurPro((int)NewHeroProperty.PRO_HP) < hp);
	}

	// The evade (typed `call MyPlayer.RollAway`) pushes the player, at rest (no attack lunge under way), straight away from his target: he slides back on that line during its clip.
	[Fact]
	public void EvadeMovesThePlayerAwayFromHisTarget()
	{
		DungeonDataManager.LoadAllData();
		Program.Boot(false);
		BattleJobsTests.EnterLevel(360001);
		MyPlayer me = (MyPlayer)Game.myPlayer;
		for (int i = 0; i < 900 && (me.target == null || me.rigidbody.velocity.sqrMagnitude > 0); i++)
			PlayerLoop.Step(1);
		Vector3 start = me.GetCurPos(), away = start - me.target.GetCurPos();
		away.y = 0;
		away.Normalize();
		me.RollAway();
		for (int i = 0; i < 100 && me.m_animation.IsPlaying("evade"); i++)
			PlayerLoop.Step(1);
		Vector3 moved = me.GetCurPos() - start;
		Assert.True(Vector3.Dot(moved, away) > 0.1f);
		Assert.True((moved - away * Vector3.Dot(moved, away)).magnitude < 0.01f);
	}
}
