using UnityEngine;
using Xunit;

// Rewards in the main city as a returning player: the VIP sign-in bonus, exp potions from the shop, VIP level rewards.
[Collection("PlayerPrefs")]
public class CityRewardsTests : MainCityTest
{
	static int Diamonds() { return UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND); }

	[Fact]
	public void AVip3SignInPaysItsHundredDiamonds()
	{
		UserData.instance.vipLevel = 3;
		UIManager.instance.show("SignIn", true);    // as the server's sign-in info opens it
		PlayerLoop.Step(2);
		int diamonds = Diamonds();
		// the server's answer to the claim: day 1, a material
		SignManager.Instance.drawSignInReward(0, new ElvoFen.Item { type = GlobalDef.ItemDefine.REWARD_TYPE_MATERIAL, item = 510001, number = 1 });
		Assert.Equal(diamonds + 100, Diamonds());
	}

	[Fact]
	public void AnExpPotionBoughtOnTheMaterialTabLevelsTheHeroFromTheHeroWindow()
	{
		UserData.instance.gold = 5000;
		FuncWindowControl.Show(GlobalDef.UIState.UI_SHOP);
		PlayerLoop.Step(3);
		UIShopManager shop = Object.FindObjectOfType<UIShopManager>();
		shop.Tabs[(int)ShopManager.ShopType.Material].OnClick();
		PlayerLoop.Step(2);
		shop.CellParents[(int)ShopManager.ShopType.Material].GetComponentInChildren<UIDiamondItem>().ButtonBuy.SendMessage("OnClick");
		PlayerLoop.Step(2);

		HeroData hero = HeroManager.instance.getMainHero();
		int level = hero.level;
		FuncWindowControl.Show(GlobalDef.UIState.UI_HERO);
		PlayerLoop.Step(2);
		HeroSysUIManager wnd = Object.FindObjectOfType<HeroSysUIManager>();
		wnd.transform.Find("ExpMedicine").SendMessage("OnClick");
		wnd.MedicineInfo.UseBtn.SendMessage("OnClick");
		Assert.True(hero.level > level);
		Assert.Equal(0, UserData.instance.GetExpMedicineCount(GlobalData.FUNCTION_EXP_MEDICINE_ID[0]));
		Restart();    // the potion drunk is gone from the save too
		Assert.Equal(0, UserData.instance.GetExpMedicineCount(GlobalData.FUNCTION_EXP_MEDICINE_ID[0]));
	}

	[Fact]
	public void PaidPacksReachingVip1GrantItsRewardsOnce()
	{
		BagStruct potions = BagManager.instance.getPotionBag();
		Assert.Null(potions.getItemByTempID(550002));
		AndroidJavaObject.SetBillingPaidForTest(true);    // only this test's own call lets the store answer paid
		for (int i = 0; UserData.instance.vipLevel < 1 && i < 10; i++)
		{
			ShopManager.instance.Buy(700302, CostType.Money);    // a diamond pack
			PlayerLoop.Step(1);
		}
		AndroidJavaObject.SetBillingPaidForTest(false);
		Assert.Equal(1, (int)UserData.instance.vipLevel);
		Assert.Equal(VipDataManager.staticData.getInt(1, "num3"), (int)potions.getItemByTempID(550002).haveNum);

		// drawing the level's reward again gives nothing more
		DrawVipReward draw = new GameObject("DrawVipReward").AddComponent<DrawVipReward>();
		draw.vipLevel = 1;
		draw.SendMessage("OnClick");
		Assert.Equal(VipDataManager.staticData.getInt(1, "num3"), (int)potions.getItemByTempID(550002).haveNum);
	}
}
