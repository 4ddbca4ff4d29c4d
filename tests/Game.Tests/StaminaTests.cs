using System;
using System.IO;
using UnityEngine;
using Xunit;

// Buying stamina from the currency bar of the main city, as a returning player.
[Collection("PlayerPrefs")]
public class StaminaTests : MainCityTest
{
	[Fact]
	public void BuyingStaminaSpendsDiamondsAndIsRefusedWithoutThem()
	{
		UserData ud = UserData.instance;
		StaminaInfo info = ud.staminaInfo;
		int diamond = ud.diamond, stamina = ud.stamina;
		UICurrencyManager.instance.BtnBuyStamina();
		PlayerLoop.Step(1);
		Assert.True(UITipManager.instance.tipStamina.gameObject.activeInHierarchy);
		Assert.Equal(info.price.ToString(), UITipManager.instance.tipStamina.labCost.text);
		UITipManager.instance.BtnOK();
		Assert.Equal(diamond - info.price, (int)ud.diamond);
		Assert.Equal(stamina + info.staminaCountByOnce, (int)ud.stamina);

		ud.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, ud.diamond);
		stamina = ud.stamina;
		UICurrencyManager.instance.BtnBuyStamina();
		UITipManager.instance.BtnOK();
		Assert.Equal(stamina, (int)ud.stamina);
		Assert.True(UITipManager.instance.pnlMoney.gameObject.activeInHierarchy);
	}
}
