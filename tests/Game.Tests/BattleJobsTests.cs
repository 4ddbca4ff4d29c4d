using System.IO;
using UnityEngine;
using Xunit;

// Battle jobs from the start: normal attack to kill and drops, skill button, star award chest, endless run to its result, arcade store and run.
[Collection("PlayerPrefs")]
public class BattleJobsTests
{
	public BattleJobsTests()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "battlejobs_" + System.Guid.NewGuid().ToString("N"));
		DungeonDataManager.LoadAllData();
		Program.Boot(false);
	}

	internal static void EnterLevel(int dungeonId)
	{
		GuideLocalData guide = MonoInstancePool.getInstance<GuideLocalData>();
		guide.closeAllGuide();
		guide.curGuideModule = -1;
		LevelData.SetData(dungeonId, 1);
		LevelFlowCtrl old = LevelFlowCtrl.instance;
		SceneCtrl.ToGame();
		for (int i = 0; i < 100 && (LevelFlowCtrl.instance == old || LevelFlowCtrl.instance == null); i++)
			PlayerLoop.Step(1);
		for (int i = 0; i < 100 && (Game.myPlayer == null || EnemyCtrl.instance == null || EnemyCtrl.instance.GetExistingEnemies().Count == 0); i++)
			PlayerLoop.Step(1);
	}

	// The player stands still: the nearest enemy walks up, the player's attack collider starts a normal
	// attack whose swing effect hits it (damage formula), it dies, the kill counts and its drops fall.
	[Fact]
	public void NormalAttackHitsKillsAndDrops()
	{
		EnterLevel(360001);
		Enemy[] enemies = EnemyCtrl.instance.GetExistingEnemies().ToArray();
		float maxHp = enemies[0].GetDataMaxPro((int)GlobalDef.NewHeroProperty.PRO_HP);
		Assert.Equal(maxHp, enemies[0].GetDataCurPro((int)GlobalDef.NewHeroProperty.PRO_HP));
		bool hurt = false, dropped = false;
		for (int i = 0; i < 600 && (EnemyCtrl.instance.enemyKills == 0 || !dropped); i++)
		{
			PlayerLoop.Wait(0.1f);
			foreach (Enemy e in enemies)
				hurt |= !e.IsDead() && e.GetDataCurPro((int)GlobalDef.NewHeroProperty.PRO_HP) < e.GetDataMaxPro((int)GlobalDef.NewHeroProperty.PRO_HP);
			dropped |= DropItemManager.instance.GetItemDict().Count > 0;
		}
		Assert.True(hurt);
		Assert.True(EnemyCtrl.instance.enemyKills > 0);
		Assert.True(dropped || Object.FindObjectOfType(typeof(ItemBox)) != null);
	}

	// Leaving a battle takes its map and pooled effects along with the scene; the next battle pools its own.
	[Fact]
	public void LeavingABattleClearsItsScenePool()
	{
		EnterLevel(360001);
		Transform map = LoadLevelConfig.mapTrans;
		SceneCtrl.ToMenu();
		PlayerLoop.Step(5);
		Assert.True(map == null);
		EnterLevel(360001);
		Assert.True(LoadLevelConfig.mapTrans != null);
	}

	// The general's passive skill (the StaticPassive row of his trainid) puts its buff on him at the start of a battle.
	[Fact]
	public void GeneralsPassiveSkillBuffsHimInBattle()
	{
		EnterLevel(360001);
		int buff = StaticPassive.Instance().getInt(((HeroData)Game.myGeneral.m_data).trainid, "type_0");
		Assert.True(Game.myGeneral.HasBuffer(buff));
	}

	// The dead player's revive offer stops the fight: revived for diamonds it goes on, given up the level is lost.
	[Fact]
	public void ReviveOfferPausesTheFightUntilRevivedOrGivenUp()
	{
		EnterLevel(360003);
		UserData.instance.addMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND, 20, UDStatistics.DataKey.GemByOther);
		UIBattleManager ui = UIBattleManager.instance;
		PlayerLoop.Wait(60);    // the monsters' skill effects strike around the player, and end
		Die();
		Assert.True(ui.pnlRevive.gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		PlayerLoop.Execute("tap BtnRevive");
		PlayerLoop.Step(3);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Game.myPlayer.IsDead());
		Assert.True(Game.myPlayer.GetDataCurPro((int)GlobalDef.NewHeroProperty.PRO_HP) > 0.9f * Game.myPlayer.GetDataMaxPro((int)GlobalDef.NewHeroProperty.PRO_HP));    // no stale strike lands at once

		Die();
		PlayerLoop.Execute("tap BtnGiveUp");
		PlayerLoop.Wait(2);
		Assert.True(LevelFlowCtrl.instance.isFinish);
		Assert.NotNull(Object.FindObjectOfType<UIPVEFinishLose>());
	}

	static void Die()
	{
		Game.myPlayer.OnHit(1000000, GlobalDef.enHitType.HIT_TYPE_NONE, EnemyCtrl.instance.GetFarEnemy(Game.myPlayer.transform), false);
		PlayerLoop.Wait(3);
	}

	// Three stars on the first level reach the first chest of the star award window: claiming it pays its gold once.
	[Fact]
	public void StarAwardChestIsClaimedWhenStarsSuffice()
	{
		MonoInstancePool.ResetAllInstance();    // the save of its own, without another test's dungeon data
		HeroManager.instance.initData();
		DungeonDataManager.instance.SetDungeonStar(360001, new System.Collections.Generic.List<bool> { true, true, true });
		SceneTable.Add<UIManager>(new GameObject("UIManager"));
		FuncWindowControl.Show(GlobalDef.UIState.UI_STAR_AWARD);
		PlayerLoop.Step(1);
		UIDungeonStarAwardSysWnd wnd = (UIDungeonStarAwardSysWnd)Object.FindObjectOfType(typeof(UIDungeonStarAwardSysWnd));
		int gold = UserData.instance.gold;

		// the rows the window made (not its row template), the first one is the 3-star chest
		PlayerLoop.Execute("tap m_prfbItem(Clone)/btnTake#1");    // the first row, the 3-star chest

		Assert.True(DungeonDataManager.instance.HasStarAwardTaken(3));
		Assert.Equal(gold + StaticStar_award.Instance().getInt(3, "awardcount1"), (int)UserData.instance.gold);
	}

	// The arcade window's store, by taps: 200 diamonds buy one arcade coin, shown on the store's label; without
	// diamonds the next is refused; its back button returns to the arcade's main panel.
	[Fact]
	public void ArcadeStoreTradesDiamondsForACoin()
	{
		HeroManager.instance.initData();
		UserData user = UserData.instance;
		user.addMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND, 200 - user.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND), UDStatistics.DataKey.GemByOther);
		int coins = user.jieji_money;
		SceneTable.Add<UIManager>(new GameObject("UIManager"));
		FuncWindowControl.Show(GlobalDef.UIState.UI_JIEJI);
		PlayerLoop.Step(1);
		PlayerLoop.Execute("tap btnStore");
		UIJiejiStore store = (UIJiejiStore)Object.FindObjectOfType(typeof(UIJiejiStore));

		PlayerLoop.Execute("tap btnBuyGold1");
		PlayerLoop.Execute("tap btnBuyGold1");

		Assert.Equal(coins + 1, (int)user.jieji_money);
		Assert.Equal(0, user.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND));
		Assert.Equal((coins + 1).ToString(), store.m_gold.text);
		PlayerLoop.Execute("tap btnBack");
		Assert.True(UIJiejiSelectScene.instance().m_main.gameObject.activeSelf);
	}

	// An endless run from its window: the floors cleared are recorded as the high step, the result panel
	// shows them and each floor's award is paid.
	[Fact]
	public void EndlessRunEndsOnItsResultPanelWithTheFloorAwards()
	{
		MonoInstancePool.getInstance<GuideLocalData>().closeAllGuide();
		int gold = UserData.instance.gold;
		LevelFlowCtrl old = LevelFlowCtrl.instance;
		var errors = new System.Collections.Generic.List<string>();
		Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
		Object.Instantiate(Resources.Load("Prefab/UI/Window/pnl_EndLess"));
		PlayerLoop.Execute("tap BtnStart");
		KillAllWaves(old);

		UIEndLessFinish finish = (UIEndLessFinish)Object.FindObjectOfType(typeof(UIEndLessFinish));
		Assert.NotNull(finish);
		Assert.True((int)EndLessManager.instance.highStep > 0);
		Assert.True(UserData.instance.gold > gold);
		Application.RegisterLogCallback(null);
		Assert.Empty(errors);    // the result panel shows its general award without breaking off
	}

	// With the endless double activity on, the potions a run wins go into the bag doubled, as its result shows them,
	// also where the bag already holds that potion.
	[Fact]
	public void EndlessDoubleActivityPutsThePotionsInTheBagDoubled()
	{
		MonoInstancePool.getInstance<GuideLocalData>().closeAllGuide();
		ElvoFen.MsgActivityListRep rep = new ElvoFen.MsgActivityListRep();
		ElvoFen.Activity act = new ElvoFen.Activity();
		act.activityId = 1;
		act.type = (int)ActivityDataManager.ActivityType.EndlessDouble;
		act.content = "2";
		rep.activityList.Add(act);
		HttpMsgHandler.onGetActivityList(rep);
		int potionId = StaticEver_award.Instance().getInt(1, "expid");
		BagStruct bag = BagManager.instance.getPotionBag();
		bag.addItem(new PotionItem(potionId, 1), UDStatistics.DataKey.ItemByLevel);
		LevelFlowCtrl old = LevelFlowCtrl.instance;
		Object.Instantiate(Resources.Load("Prefab/UI/Window/pnl_EndLess"));
		PlayerLoop.Execute("tap BtnStart");
		KillAllWaves(old);

		int won = LevelDataManager.instance.m_medicine[potionId];
		Assert.Equal(1 + 2 * won, (int)bag.getItemByTempID(potionId).haveNum);
		ActivityDataManager.getInstance().decode(new System.Collections.Generic.List<ElvoFen.Activity>());
	}

	// The level loaded after old: each enemy is struck down through the damage path as it comes, to the level's end.
	internal static void KillAllWaves(LevelFlowCtrl old)
	{
		for (int i = 0; i < 100 && (LevelFlowCtrl.instance == old || LevelFlowCtrl.instance == null || EnemyCtrl.instance == null); i++)
			PlayerLoop.Step(1);
		for (int i = 0; i < 600 && !LevelFlowCtrl.instance.isFinish; i++)
		{
			PlayerLoop.Step(1);
			foreach (Enemy e in EnemyCtrl.instance.GetExistingEnemies().ToArray())
				e.OnHit(1000000, GlobalDef.enHitType.HIT_TYPE_NONE, Game.myPlayer, false);
		}
		PlayerLoop.Wait(3);
	}

	// The arcade window's hero select: the second hero, tapped, fights the arcade level; the run's kills are its
	// score, kept as the high score with its score level and the floors cleared, saved and marked for upload.
	[Fact]
	public void ArcadeHeroChosenFightsTheLevelAndItsScoreIsSaved()
	{
		MonoInstancePool.getInstance<GuideLocalData>().closeAllGuide();
		SceneTable.Add<UIManager>(new GameObject("UIManager"));
		FuncWindowControl.Show(GlobalDef.UIState.UI_JIEJI);
		UIJiejiSelectScene.instance().OnEnterJieji();
		PlayerLoop.Step(1);
		PlayerLoop.Execute("tap hero2");
		LevelFlowCtrl old = LevelFlowCtrl.instance;
		PlayerLoop.Execute("tap btnStart");
		KillAllWaves(old);

		Assert.Equal(GlobalDef.LevelType.Arcade, LevelData.levelType);
		Assert.Equal(100195, (int)Game.myPlayer.heroData.templateID);
		ArcadeManager arcade = ArcadeManager.instance;
		arcade.highScore = 0;
		arcade.LoadLocalData();
		Assert.Equal(EnemyCtrl.instance.enemyKills, (int)arcade.highScore);
		Assert.Equal(2, (int)arcade.scoreLevel);    // 6 kills: past 5, short of 10
		Assert.Equal(4, (int)arcade.dungeon);
		Assert.True(arcade.needUpload);
	}

	// A skill button of the battle panel puts the player into its skill; a second tap is refused
	// until the skill's cooldown has passed.
	[Fact]
	public void SkillButtonStartsTheSkill()
	{
		EnterLevel(360001);
		for (int t = 0; t < 200 && Game.myPlayer.GetCurActionState() == enStat.STAT_ACTION_REVIVE; t++)
			PlayerLoop.Wait(0.1f);
		// the panel's buttons made for the player's skills (the row templates have no skill)
		UIBattleSkill button = null;
		foreach (Object o in Object.FindObjectsOfType(typeof(UIBattleSkill)))
		{
			((UIBattleSkill)o).SendMessage("OnClick");
			if (Game.myPlayer.GetCurActionState() == enStat.STAT_ACTION_SKILL)
			{
				button = (UIBattleSkill)o;
				break;
			}
		}
		int skillId = Game.myPlayer.CurSkillID;
		Assert.True(skillId > 0);
		SkillItem skill = Game.myPlayer.GetSkillBySkillId(skillId);
		float readyAt = Time.time + skill.GetCD();
		Assert.True(skill.GetCD() > 0 && !skill.IsReady());

		for (int t = 0; t < 100 && Game.myPlayer.GetCurActionState() == enStat.STAT_ACTION_SKILL; t++)
			PlayerLoop.Wait(0.1f);
		Assert.True(Time.time < readyAt);
		button.SendMessage("OnClick");
		Assert.NotEqual(enStat.STAT_ACTION_SKILL, Game.myPlayer.GetCurActionState());

		PlayerLoop.Wait(readyAt - Time.time + 0.1f);
		button.SendMessage("OnClick");
		Assert.Equal(enStat.STAT_ACTION_SKILL, Game.myPlayer.GetCurActionState());
	}

	// The skill window: the selected skill goes into the first equip slot (the two slots swap) and is
	// saved; the gesture tab lists the gesture skills.
	[Fact]
	public void SkillWindowEquipsASkillAndListsTheGestures()
	{
		HeroManager.instance.initData();
		SceneTable.Add<UIManager>(new GameObject("UIManager"));
		UIManager.instance.show("SkillUpgradeWnd2");
		PlayerLoop.Step(2);
		SkillUpgradeController2 wnd = Object.FindObjectOfType<SkillUpgradeController2>();
		int row = System.Array.FindIndex(wnd.GetComponentsInChildren<UISkillSysItem>(), r => r.data != null && r.data.templateID == 400104);
		int first = HeroSkillDataSource.instance.EquipSkill[0];

		PlayerLoop.Execute("tap m_itemPrefab(Clone)#" + (row + 1));
		PlayerLoop.Execute("tap GuideEquipBtn");
		PlayerLoop.Execute("tap skill1");
		PlayerLoop.Execute("tap mask");    // the popup closes
		Assert.False(wnd.uiSkillEquip.gameObject.activeSelf);

		Assert.Equal(400104, (int)HeroSkillDataSource.instance.EquipSkill[0]);
		Assert.Equal(first, (int)HeroSkillDataSource.instance.EquipSkill[3]);
		Assert.Equal(400104, HeroManager.instance.getMainHero().GetSkillManager().getSkillByIdx(0).templateID);

		PlayerLoop.Execute("tap btnGesture");
		Assert.Contains(wnd.GetComponentsInChildren<UISkillSysItem>(), r => r.data != null && r.data.templateID == 400201);
	}
}
