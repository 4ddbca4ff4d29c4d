using System;
using System.IO;
using UnityEngine;
using Xunit;

// Buying stamina and gold from the currency bar of the main city, as a returning player.
[Collection("PlayerPrefs")]
public class StaminaTests : MainCityTest
{
	[Fact]
	public void BuyingStaminaSpendsDiamondsAndIsRefusedWithoutThem()
	{
		UserData ud = UserData.instance;
		StaminaInfo info = ud.staminaInfo;
		int diamond = ud.diamond, stamina = ud.stamina;
		// A tap is sent by button name, and the tip only shows a frame later.
		PlayerLoop.Execute("tap BtnBuyStamina");
		PlayerLoop.Step(1);
		Assert.True(UITipManager.instance.tipStamina.gameObject.activeInHierarchy);
		Assert.Equal(info.price.ToString(), UITipManager.instance.tipStamina.labCost.text);
		PlayerLoop.Execute("tap btnSureOK");
		Assert.Equal(diamond - info.price, (int)ud.diamond);
		Assert.Equal(stamina + info.staminaCountByOnce, (int)ud.stamina);

		// All diamonds are spent, so the next purchase has to be refused.
		ud.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, ud.diamond);
		stamina = ud.stamina;
		PlayerLoop.Execute("tap BtnBuyStamina");
		PlayerLoop.Execute("tap btnSureOK");
		// A refused buy leaves stamina as it was and opens the money tip instead.
		Assert.Equal(stamina, (int)ud.stamina);
		Assert.True(UITipManager.instance.pnlMoney.gameObject.activeInHierarchy);
		// the money tip closes, or goes to the diamond tab of the shop
		PlayerLoop.Execute("tap btnMoneyClose");
		Assert.False(UITipManager.instance.pnlMoney.gameObject.activeInHierarchy);
		PlayerLoop.Execute("tap BtnBuyStamina");
		PlayerLoop.Execute("tap btnSureOK");
		PlayerLoop.Execute("tap btnMoneyOK");
		// The shop opens two frames after btnMoneyOK.
		PlayerLoop.Step(2);
		Assert.False(UITipManager.instance.pnlMoney.gameObject.activeInHierarchy);
		Assert.Equal((int)ShopManager.ShopType.Diamond, UnityEngine.Object.FindObjectOfType<UIShopManager>().activeTabIndex);
	}

	[Fact]
	public void StaminaIsSoldOnlyUpToTheDailyLimitAlsoAfterARestart()
	{
		UserData ud = UserData.instance;
		StaminaInfo info = ud.staminaInfo;
		// There are diamonds for one purchase beyond the limit, so only the limit can refuse the
		// last buy.
		ud.addMoney(GlobalDef.MoneyType.MONEY_DIAMOND, info.price * (info.boughtCountLimit + 1), UDStatistics.DataKey.GemByOther);
		for (int i = 0; i < info.boughtCountLimit; i++)
		{
			UICurrencyManager.instance.BtnBuyStamina();
			UITipManager.instance.BtnOK();
		}

		// Restart reloads from saved data, so the bought count has to persist.
		Restart();
		ud = UserData.instance;
		int diamond = ud.diamond;
		UICurrencyManager.instance.BtnBuyStamina();
		UITipManager.instance.BtnOK();
		Assert.Equal(ud.staminaInfo.boughtCountLimit, ud.staminaInfo.boughtCount);
		// The refused buy after the restart spends no diamonds.
		Assert.Equal(diamond, (int)ud.diamond);
	}

	[Fact]
	public void BuyingGoldFromTheCurrencyBarSpendsDiamondsForTheLevelsGold()
	{
		UserData ud = UserData.instance;
		int diamond = ud.diamond, gold = ud.gold;
		PlayerLoop.Execute("tap BtnBuyGold");
		PlayerLoop.Step(1);
		// The tip shows the gold one purchase gives at the player's level.
		Assert.Equal(ud.goldBoughtByOnce.ToString(), UITipManager.instance.tipBuyGold.labGold.text);
		PlayerLoop.Execute("tap btnSureOK");
		Assert.Equal(diamond - ud.goldInfo.price, (int)ud.diamond);
		Assert.Equal(gold + ud.goldBoughtByOnce, (int)ud.gold);
		// The popup after buying shows the same amount.
		Assert.Equal(ud.goldBoughtByOnce.ToString(), UICurrencyManager.instance.popupBoughtGold.labGold.text);
	}
}
