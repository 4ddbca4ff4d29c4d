using System.IO;
using UnityEngine;
using Xunit;

// Main city jobs without a test elsewhere: a dungeon from the map, the fortress opened by dungeon 360007, training, daily task progress, equipment enhance and sale, skills, the general set to battle, equipment sets, try-on and the legendary buy, exp potions.
[Collection("PlayerPrefs")]
public class CityJobsTests
{
	public CityJobsTests()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "city_" + System.Guid.NewGuid().ToString("N"));
		MonoInstancePool.ResetAllInstance();
		SceneTable.Scenes["CityJobsTests"] = () => { };
		Application.LoadLevel("CityJobsTests");
		PlayerLoop.Step(1);
		HeroManager.instance.initData();
	}

	[Fact]
	public void TrainingInItsWindowSpendsGoldAndSavesTheLevel()
	{
		SceneTable.Add<UIManager>(new GameObject("UIManager"));
		FuncWindowControl.Show(GlobalDef.UIState.UI_LIEUTENANT);
		PlayerLoop.Step(1);
		TrainSystemUI train = (TrainSystemUI)Object.FindObjectOfType(typeof(TrainSystemUI));
		UserData.instance.gold = 5000;

		PlayerLoop.Execute("tap btnTrain");
		int gold = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);
		PlayerLoop.Execute("tap btnTrain");

		Assert.Equal(2, UserData.instance.getTrainLevelByIdx(0));
		Assert.Equal(gold - StaticTrain.Instance().getInt(1, "money1"), UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));
		Assert.Equal("2", train.skillItems[0].GetComponentInChildren<UILabel>().text);
	}

	[Fact]
	public void EnhancingTheWeaponSpendsGoldAndRaisesItsLevel()
	{
		EquipmentItem weapon = HeroManager.instance.getMainHero().equipmentList.GetItemByType(GlobalDef.EquipmentTpye.E_WEAPON);
		UserData.instance.gold = 1000;
		int need = weapon.infoEnhance.expByUpgrade;
		Assert.True(need > 0);

		Assert.Equal(GlobalDef.MoneyType.MONEY_NONE, weapon.EnhanceEquip(100, 0, need));
		Assert.Equal(2, weapon.showLevel);
		Assert.Equal(900, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));

		UserData.instance.gold = 50;
		Assert.Equal(GlobalDef.MoneyType.MONEY_GOLD, weapon.EnhanceEquip(100, 0, 10));
		Assert.Equal(2, weapon.showLevel);
	}

	[Fact]
	public void EnhancingInTheEquipmentWindowUsesTheChosenMaterialsAndGold()
	{
		BagManager.instance.initData();
		BagManager.instance.getMaterialBag().addToNum(510001, 5);
		SceneTable.Add<UIManager>(new GameObject("UIManager"));
		UIManager.instance.show("EquipmentPanel");
		PlayerLoop.Step(1);
		PlayerLoop.Execute("tap heroEquptList/E_BODY_650002");    // the body piece's slot
		PlayerLoop.Execute("tap btnToUpgrade");
		PlayerLoop.Step(1);
		UserData.instance.gold = 1000;
		EquipmentItem body = HeroManager.instance.getMainHero().equipmentList.GetItemByType(GlobalDef.EquipmentTpye.E_BODY);
		BaseItem mat = BagManager.instance.getMaterialBag().getItemByTempID(510001);
		int have = mat.haveNum, exp = body.exp;

		PlayerLoop.Execute("tap prbMatSlot(Clone)");
		PlayerLoop.Execute("tap prbMatSlot(Clone)");
		PlayerLoop.Execute("tap pnlEnhance/btnEnhance");

		Assert.Equal(have - 2, (int)mat.haveNum);
		Assert.Equal(1000 - 2 * ((EquipMatItem)mat).coin, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));
		Assert.Equal(exp + 2 * ((EquipMatItem)mat).selfExp, (int)body.exp);
	}

	// as a returning player: the first launch saves the tutorial closed, the second enters the main city
	static void EnterCity()
	{
		for (int i = 0; i < 2; i++)
		{
			MonoInstancePool.ResetAllInstance();
			PlayerLoop.Frame();
			Program.Boot(false);
			Application.LoadLevel("Menu");
			PlayerLoop.Step(3);
			MonoInstancePool.getInstance<GuideLocalData>().closeAllGuide();
			MonoInstancePool.getInstance<GuideLocalData>().saveData();
		}
		LoginUI.instance.EnterGame();
		PlayerLoop.Step(5);
	}

	// The skill window of a level 5 hero with 5000 gold, in the main city.
	static SkillUpgradeController2 SkillWindow()
	{
		EnterCity();
		HeroManager.instance.getMainHero().level = 5;
		UserData.instance.gold = 5000;
		UIManager.instance.show("SkillUpgradeWnd2");
		PlayerLoop.Step(2);
		return Object.FindObjectOfType<SkillUpgradeController2>();
	}

	[Fact]
	public void UpgradingTheSecondListedSkillInItsWindowSpendsGold()
	{
		SkillUpgradeController2 wnd = SkillWindow();
		int cost = SkillUpgradeCostData.GetData(400102, 1).money1;
		Assert.True(cost > 0);

		PlayerLoop.Execute("tap m_itemPrefab(Clone)#2");
		PlayerLoop.Execute("tap m_btmBtnUpgrade2");

		Assert.Equal(2, (int)HeroSkillDataSource.instance.AllHeroSkill[400102]);
		Assert.Equal(5000 - cost, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));
	}

	[Fact]
	public void LearningAGestureSkillSpendsTheFirstLevelsGold()
	{
		SkillUpgradeController2 wnd = SkillWindow();
		PlayerLoop.Execute("tap btnGesture");
		PlayerLoop.Step(2);
		PlayerLoop.Execute("tap m_itemPrefab(Clone)#2");
		int cost = SkillUpgradeCostData.GetData(400301, 0).money1;
		Assert.True(cost > 0);

		PlayerLoop.Execute("tap m_btmBtnStudy");

		Assert.Equal(1, (int)HeroSkillDataSource.instance.AllHeroSkill[400301]);
		Assert.Equal(5000 - cost, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));

		// a gesture is no skill to equip: the tab shows no equip button
		PlayerLoop.Execute("tap GuideEquipBtn");
		PlayerLoop.Execute("tap skill1");
		Assert.DoesNotContain(400201, wnd.DataSource.CurEquipSkillList);
	}

	// The six legendary pieces form one set whose 2, 4 and 6 piece bonuses reach the main hero.
	[Fact]
	public void WearingTheLegendaryPiecesCountsTheSetAndAddsItsBonuses()
	{
		HeroData hero = HeroManager.instance.getMainHero();
		hero.refreshProperty();
		float attack = hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_ATTACK_INIT), crit = hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_CRIT);

		for (int id = 650105; id <= 650108; id++)
			hero.equipmentList.SwitchItem(new EquipmentItem(new LocalEquipData(id, 0, 0, 0)));
		hero.refreshProperty();
		EquipmentSet set = hero.equipmentList.equipmentSets.GetEquipmentSet(1);
		Assert.Equal(4, set.hasEquipment.Count);
		Assert.Equal(attack + 20, hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_ATTACK_INIT));    // the 2-piece bonus
		Assert.Equal(crit + 10, hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_CRIT));    // the 4-piece bonus

		hero.equipmentList.SwitchItem(new EquipmentItem(new LocalEquipData(650109, 0, 0, 0)));
		hero.equipmentList.SwitchItem(new EquipmentItem(new LocalEquipData(650110, 0, 0, 0)));
		hero.refreshProperty();
		Assert.Equal(6, set.hasEquipment.Count);
		Assert.Equal(attack + 20 + 50, hero.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_ATTACK_INIT));    // and the 6-piece one
	}

	[Fact]
	public void TheEquipmentSetDrawSpendsDiamondsAndTheTryOnWearsTheLegendaryGearUntilItsDungeonIsPassed()
	{
		EnterCity();
		UserData.instance.diamond = 300;
		int bag = BagManager.instance.getEquipmentBag().GetList().Count;
		PlayerLoop.Execute("tap GeneralLottery");
		PlayerLoop.Step(2);

		PlayerLoop.Execute("tap btnDraw");

		// the 300 are spent; an achievement for the first draw may pay a few back
		Assert.True(UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND) < 300 - StaticGlobal_parameter.Instance().getInt(850094, "parameter") + 50);
		Assert.Equal(bag + 1, BagManager.instance.getEquipmentBag().GetList().Count);
		Assert.False(EquipmentSetManager.instance.bFirstDraw);    // the first draw was the five-star set's
		Assert.Equal(2, BagManager.instance.getEquipmentBag().GetList()[bag].equipmentSetId);    // never a piece of the paid set

		PlayerLoop.Execute("tap BuyGodEquip");
		PlayerLoop.Step(2);
		DungeonDataManager.GetStaticData(360005).star = 1;    // once its dungeon is passed nothing takes the pieces off: no try
		PlayerLoop.Execute("tap btnTry");
		PlayerLoop.Wait(1.5f);
		Assert.NotEqual(650105, (int)HeroManager.instance.getMainHero().equipmentList.GetItemByType(GlobalDef.EquipmentTpye.E_WEAPON).templateID);
		DungeonDataManager.GetStaticData(360005).star = 0;
		PlayerLoop.Execute("tap btnTry");
		PlayerLoop.Wait(1.5f);

		Assert.Equal(650105, (int)HeroManager.instance.getMainHero().equipmentList.GetItemByType(GlobalDef.EquipmentTpye.E_WEAPON).templateID);
		Assert.Equal(360005, LevelData.curDungeonId);
	}

	[Fact]
	public void TheLegendaryWeaponBoughtIsWornAndItsPriceCountsAsVipExp()
	{
		EnterCity();
		PlayerLoop.Execute("tap BuyGodEquip");
		PlayerLoop.Step(2);
		int vipExp = UserData.instance.vipExp;

		AndroidJavaObject.SetBillingPaidForTest(true);    // only this test's own call lets the store answer paid
		PlayerLoop.Execute("tap twoLeftButtonObj/btnThirdparty");
		PlayerLoop.Step(1);
		AndroidJavaObject.SetBillingPaidForTest(false);

		Assert.Equal(650105, (int)HeroManager.instance.getMainHero().equipmentList.GetItemByType(GlobalDef.EquipmentTpye.E_WEAPON).templateID);
		Assert.Equal(vipExp + 8, (int)UserData.instance.vipExp);    // its third-party price
	}

	[Fact]
	public void AnExpPotionFromTheHeroWindowRaisesTheHero()
	{
		EnterCity();
		BagManager.instance.getPotionBag().addItem(new PotionItem(550001, 2), UDStatistics.DataKey.ItemByOther);
		BagManager.instance.getPotionBag().addItem(new PotionItem(550002, 1), UDStatistics.DataKey.ItemByOther);
		HeroData hero = HeroManager.instance.getMainHero();
		int level = hero.level;
		OpenExpBag();
		Assert.Contains(Object.FindObjectsOfType<ExpItemUI>(), row => row.Name.text == "potion_550002");    // each kind of potion has its own row

		PlayerLoop.Execute("tap ItemPrefab(Clone)#1");    // pressed and released before a hold repeats: one potion
		PlayerLoop.Wait(3);

		Assert.Equal(1, (int)BagManager.instance.getPotionBag().getItemByTempID(550001).haveNum);
		// the potion fills the first level's bar: the hero rises a level
		Assert.True(((PotionItem)BagManager.instance.getPotionBag().getItemByTempID(550001)).ExpNum >= hero.GetLevelExp(level));
		Assert.Equal(level + 1, (int)hero.level);
		hero.LevelUp(HeroData.GetMaxLevel() + 5);
		Assert.Equal(HeroData.GetMaxLevel(), (int)hero.level);
	}

	// A potion row held for a second and a half drinks one potion a tenth of a second after the first second.
	[Fact]
	public void AHeldPotionRowDrinksOnePotionAnInterval()
	{
		EnterCity();
		BagManager.instance.getPotionBag().addItem(new PotionItem(550001, 40), UDStatistics.DataKey.ItemByOther);
		OpenExpBag();
		ExpItemUI row = System.Array.Find(Object.FindObjectsOfType<ExpItemUI>(), r => r.Name.text == "potion_550001");

		row.onPress();    // the finger stays down
		PlayerLoop.Wait(1.5f);
		row.onRelease();

		Assert.InRange(40 - (int)BagManager.instance.getPotionBag().getItemByTempID(550001).haveNum, 4, 6);
	}

	// The last potion of a kind drunk, then two kinds gained in another order: the list opened again shows both.
	[Fact]
	public void ThePotionListOpensAgainAfterTheBagChangedItsOrder()
	{
		EnterCity();
		BagStruct bag = BagManager.instance.getPotionBag();
		bag.addItem(new PotionItem(550001, 1), UDStatistics.DataKey.ItemByOther);
		OpenExpBag();
		PlayerLoop.Execute("tap ItemPrefab(Clone)#1");
		PlayerLoop.Wait(3);
		PlayerLoop.Execute("tap btnExpBag");    // closes the list
		bag.addItem(new PotionItem(550002, 1), UDStatistics.DataKey.ItemByOther);
		bag.addItem(new PotionItem(550001, 1), UDStatistics.DataKey.ItemByOther);
		var errors = new System.Collections.Generic.List<string>();
		Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });

		PlayerLoop.Execute("tap btnExpBag");
		PlayerLoop.Step(2);

		Application.RegisterLogCallback(null);
		Assert.Empty(errors);
		Assert.Contains(Object.FindObjectsOfType<ExpItemUI>(), r => r.Name.text == "potion_550002");
	}

	static void OpenExpBag()
	{
		PlayerLoop.Execute("tap HeroSysProperty");
		PlayerLoop.Step(2);
		PlayerLoop.Execute("tap btnExpBag");
		PlayerLoop.Step(2);
	}

	[Fact]
	public void StrengtheningTheMainHeroInTheGeneralsWindowSpendsGold()
	{
		EnterCity();
		UserData.instance.gold = 20000;
		HeroManager.instance.getGeneralHero().starLevel = 3;    // strengthening opens at three stars
		PlayerLoop.Execute("tap GeneralSysWnd");
		PlayerLoop.Step(2);
		Assert.Equal("100%", Object.FindObjectOfType<UIGeneralProperty>().baseHit.text);    // rates are fractions of one
		PlayerLoop.Execute("tap strengthenBtn");
		PlayerLoop.Wait(1);
		int price = StrengthenDataManager.GetCurGoldPrice();
		Assert.True(price > 0);

		PlayerLoop.Execute("tap btnStrengthenOne");

		Assert.Equal(20000 - price, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));
	}

	[Fact]
	public void TheGeneralSetToBattleInTheGeneralsWindowStaysAfterARelaunch()
	{
		EnterCity();
		UIManager.instance.show("GeneralSysWnd");
		PlayerLoop.Step(2);
		// the first in the window's sorted order that isn't in battle (the window sorts by star, the save was in drawing order)
		UIHeroHead other = null;
		foreach (UIHeroHead head in Object.FindObjectsOfType<UIHeroHead>())
			if (head.heroIdx != HeroManager.instance.curGeneralIdx && head.transform.parent.name == "m_heroLstGrid" && (other == null || head.heroIdx < other.heroIdx)) other = head;
		int hero = (int)HeroManager.instance.getHero(other.heroIdx).templateID;
		other.SendMessage("OnClick");

		PlayerLoop.Execute("tap fightBtn");
		PlayerLoop.Step(2);
		Assert.Equal(hero, (int)HeroManager.instance.getGeneralHero().templateID);

		EnterCity();
		Assert.Equal(hero, (int)HeroManager.instance.getGeneralHero().templateID);
	}

	[Fact]
	public void DailyTaskProgressIsKeptAtTheNextLaunch()
	{
		EnterCity();
		DailyTaskItem task = DailyTaskDataManager.instance.tasks[0];
		DailyTaskDataManager.instance.DoDailyTask(StaticDaily_quest.Instance().getInt(task.templateID, "type"), 1);
		int cur = DailyTaskDataManager.instance.tasks[0].cur;
		Assert.True(cur > 0);

		EnterCity();
		Assert.Equal(cur, (int)DailyTaskDataManager.instance.tasks[0].cur);
	}

	// The fortress icon takes no tap until dungeon 360007 is won in battle; back in the city it opens the task list.
	[Fact]
	public void WinningDungeon360007OpensTheFortressAndItsTasks()
	{
		EnterCity();
		PlayerLoop.Execute("tap FuncYuanZheng");
		Assert.Null(Object.FindObjectOfType<UIFortressTaskManager>());
		BattleJobsTests.EnterLevel(360007);
		BattleJobsTests.KillAllWaves(null);
		PlayerLoop.Execute("tap BtnBackCity");
		PlayerLoop.Wait(2);
		Assert.True(DungeonDataManager.GetStaticData(360008).unlock);

		PlayerLoop.Execute("tap FuncYuanZheng");
		PlayerLoop.Step(5);
		Assert.NotEmpty(Object.FindObjectOfType<UIFortressTaskManager>().TaskTable.GetComponentsInChildren<UIFortressTask>());
	}

	[Fact]
	public void ADungeonWonFromTheMapCostsStaminaAndTheMapOpensTheNextOneBackInTheCity()
	{
		EnterCity();
		int stamina = UserData.instance.stamina;
		PlayerLoop.Execute("tap DungeonStarAwardSysWnd");    // a star award's go button closes the window for the map
		PlayerLoop.Step(1);
		PlayerLoop.Execute("tap btnGoto#1");
		PlayerLoop.Wait(0.5f);
		Assert.False(UIManager.instance.isActive("DungeonStarAwardSysWnd"));
		UIDungeonMap3D.instance.OnClickDungeon(360001);
		PlayerLoop.Step(1);
		Object.FindObjectOfType<UIDungeonInfo>().BtnFight();
		Assert.Equal(stamina - DungeonItem.GetData(360001).energy, (int)UserData.instance.stamina);
		BattleJobsTests.KillAllWaves(null);
		PlayerLoop.Execute("tap BtnBackCity");
		PlayerLoop.Wait(2);

		Assert.True(DungeonDataManager.GetStaticData(360002).unlock);
		MainMenuManager.instance.showMap();
		PlayerLoop.Step(2);
		UIDungeonMap3D.instance.OnClickDungeon(360002);
		PlayerLoop.Step(1);
		Assert.Equal(DungeonDataManager.GetStaticData(360002).name, Object.FindObjectOfType<UIDungeonInfo>().labName.text);
	}

	// A three-star dungeon is swept from its map panel: one sweep is spent and the win panel pays in the city without breaking off.
	[Fact]
	public void SweepingAThreeStarDungeonPaysOnTheWinPanelInTheCity()
	{
		EnterCity();
		DungeonDataManager.instance.SetDungeonStar(360001, new System.Collections.Generic.List<bool> { true, true, true });
		int sweeps = UserData.instance.clearLevelCount, gold = UserData.instance.gold, stamina = UserData.instance.stamina - DungeonItem.GetData(360001).energy;
		var errors = new System.Collections.Generic.List<string>();
		Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception) errors.Add(text); });
		MainMenuManager.instance.showMap();
		PlayerLoop.Step(2);
		PlayerLoop.Execute("tap 360001");
		PlayerLoop.Execute("tap btnSweep");
		PlayerLoop.Wait(3);
		Application.RegisterLogCallback(null);
		Assert.Empty(errors);
		Assert.Equal(sweeps - 1, (int)UserData.instance.clearLevelCount);
		Assert.True(UserData.instance.gold > gold);
		Assert.Equal(stamina, (int)UserData.instance.stamina);
		// its button closes it back to the map
		PlayerLoop.Execute("tap backToMainScene");
		Assert.Null(GameObject.Find("pnl_PVEFinishWin(Clone)"));
		Assert.True(UIDungeonMap3D.instance.gameObject.activeInHierarchy);
		// no sweep count left: nothing is spent
		UserData.instance.SetClearLevel(0);
		PlayerLoop.Execute("tap btnSweep");
		Assert.Equal(stamina, (int)UserData.instance.stamina);
	}

	// A three-star dungeon of three equipment rolls at even odds, swept again: each roll is its own, so a sweep wins some of them.
	[Fact]
	public void SweepingRollsEachEquipmentDropOfTheDungeonOnItsOwn()
	{
		EnterCity();
		for (int id = 360001; id <= 360003; id++)
		{
			DungeonDataManager.instance.SetDungeonStar(id, new System.Collections.Generic.List<bool> { true, true, true });
			DungeonDataManager.instance.UnlockDungeon(id);
		}
		int rolls = StaticDungeon.Instance().getInt(360003, "max_drop3");
		UserData.instance.SetClearLevel(10);
		MainMenuManager.instance.showMap();
		PlayerLoop.Step(2);
		PlayerLoop.Execute("tap 360003");
		bool some = false;
		for (int i = 0; i < 5 && !some; i++)
		{
			PlayerLoop.Execute("tap btnSweep");
			PlayerLoop.Wait(2);
			int won = 0;
			foreach (var drop in LevelDataManager.instance.m_equipment)
				won += drop.Value;
			some = won > 0 && won < rolls;
			PlayerLoop.Execute("tap backToMainScene");
		}
		Assert.True(some);
	}

	[Fact]
	public void StarUpInTheGeneralsWindowConsumesADrawnGeneralAndSpendsGold()
	{
		EnterCity();
		UserData.instance.gold = 20000;
		UserData.instance.diamond = 1000;
		UIManager.instance.show("GeneralLottery");
		PlayerLoop.Step(2);
		Object.FindObjectOfType<UIGeneralLottery>().OnDrawOne();
		PlayerLoop.Wait(1);
		PlayerLoop.Execute("tap GeneralSysWnd");
		PlayerLoop.Step(2);
		int count = HeroManager.instance.getGeneralCount(), gold = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD);
		UIGeneralManager mng = Object.FindObjectOfType<UIGeneralManager>();
		PlayerLoop.Execute("tap upgradeBtn");
		PlayerLoop.Wait(1);
		UIHeroHead other = null;
		foreach (UIHeroHead head in Object.FindObjectsOfType<UIHeroHead>())
			if (head.heroIdx != mng.curHeroIdx && head.heroIdx != HeroManager.instance.curGeneralIdx && head.transform.parent.name == "m_heroLstGrid") other = head;
		other.SendMessage("OnClick");

		PlayerLoop.Execute("tap btnUpgrade");
		PlayerLoop.Wait(0.5f);
		PlayerLoop.Execute("tap btnSureOK");
		PlayerLoop.Wait(2);

		Assert.Equal(count - 1, HeroManager.instance.getGeneralCount());
		Assert.Equal(gold - StaticGlobal_parameter.Instance().getInt(850003, "parameter"), UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));
	}

	[Fact]
	public void SellingFromTheEquipmentWindowOneByOneAndByStarPaysGold()
	{
		EnterCity();
		EquipmentBag bag = BagManager.instance.getEquipmentBag();
		EquipmentItem one = new EquipmentItem(new LocalEquipData(650007, 0, 0, 0)), two = new EquipmentItem(new LocalEquipData(650007, 0, 0, 0));
		bag.AddItem(one);
		bag.AddItem(two);
		UIManager.instance.show("EquipmentPanel");
		PlayerLoop.Step(2);
		int gold = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD), count = bag.GetList().Count;

		PlayerLoop.Execute("tap E_WEAPON_650007");
		PlayerLoop.Execute("tap btnSale");
		PlayerLoop.Execute("tap btnSureOK");
		Assert.Equal(count - 1, bag.GetList().Count);

		PlayerLoop.Execute("tap E_WEAPON_650007");
		PlayerLoop.Execute("tap btnSale");
		PlayerLoop.Execute("tap btnSureCancel");    // the batch sale
		PlayerLoop.Execute("tap tglStars[" + (two.star - 1) + "]");
		PlayerLoop.Execute("tap btnSaleByStar");
		Assert.DoesNotContain(one, bag.GetList());
		Assert.DoesNotContain(two, bag.GetList());
		Assert.Equal(gold + one.sellsystem + two.sellsystem, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));
	}

	[Fact]
	public void SteppingALegendaryWeaponInTheEquipmentWindowUsesUpItsDuplicate()
	{
		EnterCity();
		UserData.instance.gold = 1000;
		EquipmentBag bag = BagManager.instance.getEquipmentBag();
		int count = bag.GetList().Count;
		EquipmentItem weapon = new EquipmentItem(new LocalEquipData(650105, 0, 0, 0));
		bag.AddItem(weapon);
		bag.AddItem(new EquipmentItem(new LocalEquipData(650105, 0, 0, 0)));
		UIManager.instance.show("EquipmentPanel");
		PlayerLoop.Step(2);
		PlayerLoop.Execute("tap E_WEAPON_650105");
		PlayerLoop.Step(2);
		int cost = weapon.stepCost;

		PlayerLoop.Execute("tap btnToStep");
		PlayerLoop.Step(2);
		PlayerLoop.Execute("tap btnStep");
		PlayerLoop.Wait(2);
		PlayerLoop.Execute("tap btnToStep");    // greyed without a duplicate: it takes no tap
		Assert.Null(Object.FindObjectOfType<EqptPanelStep>());

		Assert.Equal(count + 1, bag.GetList().Count);
		Assert.Equal(1, (int)bag.GetList().Find(e => e.templateID == 650105).stepLevel);
		Assert.Equal(1000 - cost, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_GOLD));
	}

	// A hero whose body slot is empty puts a body piece on from the equipment window: the slot's grey placeholder goes.
	[Fact]
	public void PuttingOnAPieceInAnEmptySlotTakesDownItsGreyPlaceholder()
	{
		EnterCity();
		HeroData hero = HeroManager.instance.getMainHero();
		EquipmentItem body = hero.equipmentList.GetItemByType(GlobalDef.EquipmentTpye.E_BODY);
		LocalHeroData save = hero.localHeroData();
		save.equip[1] = new LocalEquipData();    // a save whose body slot is empty, the piece in the bag
		hero.parseHeroLocalData(save);
		BagManager.instance.getEquipmentBag().AddItem(body);
		UIManager.instance.show("EquipmentPanel");
		PlayerLoop.Step(2);
		UISprite grey = Object.FindObjectOfType<EqptHero>().GetSlot(GlobalDef.EquipmentTpye.E_BODY).transform.Find("GrayIcon").GetComponent<UISprite>();
		Assert.True(grey.enabled);

		PlayerLoop.Execute("tap Slot_NULL");    // the empty body slot
		PlayerLoop.Execute("tap E_BODY_" + body.templateID);
		PlayerLoop.Execute("tap btnPutOn");
		Assert.Equal(body, hero.equipmentList.GetItemByType(GlobalDef.EquipmentTpye.E_BODY));
		Assert.False(grey.enabled);
	}
}
