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
}
