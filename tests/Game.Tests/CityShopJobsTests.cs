using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// City jobs from the start: the shop's gold, general and fashion tabs, a general draw and its achievement, the first charge and a gift bag, as a returning player in the main city.
[Collection("PlayerPrefs")]
public class CityShopJobsTests : MainCityTest
{
	static int Money(GlobalDef.MoneyType type) { return UserData.instance.getMoney((int)type); }

	/// <summary>
	/// Inactive children are skipped, so hidden or pooled cells are not counted.
	/// </summary>
	static T[] Shown<T>(Component parent) where T : Component
	{
		return parent.GetComponentsInChildren<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
	}

	[Fact]
	public void GoldTabListsItsPacksAndBuyingOneSpendsDiamondsForGold()
	{
		FuncWindowControl.Show(GlobalDef.UIState.SHOP_GOLD);
		PlayerLoop.Step(3);
		UIDiamondItem[] cells = Shown<UIDiamondItem>(GameObject.Find("CellParents[2]").transform);
		// One visible cell for each gold pack in the shop list.
		Assert.Equal(ShopManager.instance.GetShopList((int)ShopManager.ListType.Gold).Count, cells.Length);

		UIDiamondItem cell = cells.Last();
		ShopItem item = ShopManager.instance.GetItem(cell.itemId);
		Assert.Equal(CostType.Diamond, item.costType);
		int diamond = Money(GlobalDef.MoneyType.MONEY_DIAMOND), gold = Money(GlobalDef.MoneyType.MONEY_GOLD);
		PlayerLoop.Execute("tap CellParents[2]/CellPrefabs[2](Clone)/ButtonBuy");
		PlayerLoop.Step(2);
		Assert.Equal(diamond - (int)item.cost, Money(GlobalDef.MoneyType.MONEY_DIAMOND));
		Assert.Equal(gold + (int)item.itemCount, Money(GlobalDef.MoneyType.MONEY_GOLD));
	}

	[Fact]
	public void FirstDrawIsFreeTheNextCostsGoldAndTheDrawAchievementPaysOnce()
	{
		FuncWindowControl.Show(GlobalDef.UIState.UI_GENERAL_LOTTERY);
		PlayerLoop.Step(3);
		int gold = Money(GlobalDef.MoneyType.MONEY_GOLD);
		PlayerLoop.Execute("tap GeneralLottery/one");
		PlayerLoop.Wait(3);
		// The first draw is free: gold is unchanged, but the draw is still recorded.
		Assert.Equal(gold, Money(GlobalDef.MoneyType.MONEY_GOLD));
		Assert.Equal(1, DataStatistics.instance.GetRecord("generalLottery"));
		// a single draw's result shows its one card, not the ten-draw grid
		Assert.DoesNotContain(UnityEngine.Object.FindObjectOfType<UIGeneralLotteryResult>().ten, h => h.gameObject.activeInHierarchy);

		PlayerLoop.Execute("tap GeneralLottery/one");
		PlayerLoop.Wait(3);
		// The second draw costs parameter 850004 in gold.
		Assert.Equal(gold - StaticGlobal_parameter.Instance().getInt(850004, "parameter"), Money(GlobalDef.MoneyType.MONEY_GOLD));
		Assert.Equal(2, DataStatistics.instance.GetRecord("generalLottery"));

		// the achievement "one draw" (row 2) can now be claimed in the achievement window
		FuncWindowControl.Show(GlobalDef.UIState.UI_ACHIEVEMENT);
		PlayerLoop.Step(3);
		UIAchievementItem row = Shown<UIAchievementItem>(UnityEngine.Object.FindObjectOfType<UIAchievementManager>().grid).Single(i => i.name.text == "achievement_2");
		Assert.True(row.btnGet.activeSelf);
		int diamond = Money(GlobalDef.MoneyType.MONEY_DIAMOND);
		PlayerLoop.Execute("tap btnGet#2");
		Assert.Equal(diamond + AchievementDataManager.instance.GetStaticData(2).awardcount1, Money(GlobalDef.MoneyType.MONEY_DIAMOND));
		// Once claimed, the button hides, so the award pays only once.
		Assert.False(row.btnGet.activeSelf);
	}

	[Fact]
	public void GiftTabFillsDescriptionLinesAndTreasureTabBuyGoesToTheStoreAndAPaidTreasureAddsToTheHero()
	{
		FuncWindowControl.Show(GlobalDef.UIState.SHOP_GIFTBAG);
		PlayerLoop.Step(3);
		UIGiftBagItem gift = Shown<UIGiftBagItem>(GameObject.Find("CellParents[1]").transform).Last();
		Assert.Equal(4, gift.LabelDescList.Count);
		Assert.Contains(gift.LabelDescList, l => l.gameObject.activeSelf && l.text.Length > 0);

		UIShopManager shop = UnityEngine.Object.FindObjectOfType<UIShopManager>();
		PlayerLoop.Execute("tap Tabs[7]");
		PlayerLoop.Step(2);
		UITreasureItem cell = Shown<UITreasureItem>(shop.CellParents[7].transform).Single();
		PlayerLoop.Execute("tap TabBacks[7]/Desc/btnBuyObj");
		PlayerLoop.Step(2);
		int treasure = (int)ShopManager.instance.GetItem(cell.itemId).itemId;
		// The store does not answer paid here, so the tap grants no treasure.
		Assert.False(TreasureManager.instance.HasData(treasure));

		float hp = HeroManager.instance.getMainHero().getMaxPro((int)GlobalDef.NewHeroProperty.PRO_HP);
		AndroidJavaObject.SetBillingPaidForTest(true);    // only this test's own call lets the store answer paid
		PlayerLoop.Execute("tap TabBacks[7]/Desc/btnBuyObj");
		PlayerLoop.Step(2);
		AndroidJavaObject.SetBillingPaidForTest(false);
		Restart();    // the buyer's next start
		// After the restart, the hero's maximum HP includes the treasure's treasure_hp.
		Assert.Equal(hp + StaticTreasure.Instance().getInt(treasure, "treasure_hp"), HeroManager.instance.getMainHero().getMaxPro((int)GlobalDef.NewHeroProperty.PRO_HP));
	}

	[Fact]
	public void GeneralTabShowsItsGeneralAndBuyingAddsHimForDiamonds()
	{
		FuncWindowControl.Show(GlobalDef.UIState.SHOP_GOD);
		PlayerLoop.Step(3);
		UIShopManager shop = UnityEngine.Object.FindObjectOfType<UIShopManager>();
		UIGeneralItem cell = Shown<UIGeneralItem>(GameObject.Find("CellParents[5]").transform).First();
		int heroId = (int)ShopManager.instance.GetItem(cell.itemId).itemId;
		Assert.True(GameObject.Find("General_" + heroId).activeInHierarchy);
		Assert.False(PlayerUI.Instance.gameObject.activeSelf);

		int cost = (int)ShopManager.instance.GetItem(cell.itemId).cost, diamond = Money(GlobalDef.MoneyType.MONEY_DIAMOND);
		PlayerLoop.Execute("tap TabBacks[5]/Desc/btnBuyObj");
		PlayerLoop.Step(2);
		// The starting diamonds fall short of the price, so nothing is bought. Adding exactly the
		// price then lets the buy succeed and end at the starting amount.
		Assert.False(HeroManager.instance.hasHero(heroId));
		UserData.instance.addMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND, cost, UDStatistics.DataKey.GemByOther);
		PlayerLoop.Execute("tap TabBacks[5]/Desc/btnBuyObj");
		PlayerLoop.Step(2);
		Assert.True(HeroManager.instance.hasHero(heroId));
		Assert.Equal(diamond, Money(GlobalDef.MoneyType.MONEY_DIAMOND));

		// leaving the tab hides its panel, which shows the player's model again for the fashion tab
		PlayerLoop.Wait(1);
		PlayerLoop.Execute("tap Tabs[6]");
		PlayerLoop.Step(2);
		Assert.True(PlayerUI.Instance.gameObject.activeSelf);

		// closing the shop on the general tab gives the city back its currency bar
		PlayerLoop.Execute("tap Tabs[5]");
		PlayerLoop.Step(2);
		PlayerLoop.Execute("tap BackCity");
		PlayerLoop.Step(2);
		Assert.True(UICurrencyManager.instance.gameObject.activeSelf);
	}

	[Fact]
	public void FashionTabBuysWithDiamondsAndTheHeroWearsItInTheCity()
	{
		FuncWindowControl.Show(GlobalDef.UIState.SHOP_FASHION);
		PlayerLoop.Step(3);
		UIFashionItem cell = Shown<UIFashionItem>(GameObject.Find("CellParents[6]").transform).First();
		ShopItem item = ShopManager.instance.GetItem(cell.itemId);
		int diamond = Money(GlobalDef.MoneyType.MONEY_DIAMOND);
		PlayerLoop.Execute("tap TabBacks[6]/Desc/btnBuyObj");
		PlayerLoop.Step(2);
		Assert.Equal(diamond - (int)item.cost, Money(GlobalDef.MoneyType.MONEY_DIAMOND));
		Assert.True(FashionManager.instance.HaveDressed((int)item.itemId));
		Assert.True(PlayerUI.Instance.gameObject.activeInHierarchy);

		PlayerLoop.Execute("tap BackCity");
		PlayerLoop.Step(2);
		// The city model is the fashion's resname prefab with a g_ prefix, instantiated as a
		// clone.
		Assert.Equal("g_" + FashionManager.GetStaticData((int)item.itemId).resname + "(Clone)", PlayerUI.Instance.myPlayer.name);
	}

	[Fact]
	public void FirstChargeWindowListsItsGiftsAndLeadsToTheDiamondTab()
	{
		FuncWindowControl.Show(GlobalDef.UIState.UI_FIRSTCHARGE);
		PlayerLoop.Step(2);
		UIFirstCharge wnd = UnityEngine.Object.FindObjectOfType<UIFirstCharge>();
		Assert.Equal(ShopItem.GetFirstChargeGiftItems().Length, Shown<UIBuySuccessItem>(wnd.grid).Length);
		PlayerLoop.Execute("tap BtnCharge");
		PlayerLoop.Step(2);
		// The charge button opens the shop on its diamond tab.
		Assert.Equal((int)ShopManager.ShopType.Diamond, UnityEngine.Object.FindObjectOfType<UIShopManager>().activeTabIndex);
	}

	[Fact]
	public void TheCitysFirstGiftIconOpensItsBag()
	{
		PlayerLoop.Execute("tap Gift1");
		PlayerLoop.Step(2);
		UIGetGiftBag wnd = UnityEngine.Object.FindObjectOfType<UIGetGiftBag>();
		GiftBagModel bag = GiftBagDataManager.instance.GetGiftBag(MainMenuManager.instance.Gifts[0].id);
		Assert.Equal(bag.GetName(), wnd.BagName.text);
		Assert.NotEmpty(Shown<UIItemGiftCell>(wnd.CellParent));
	}
}
