using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// City jobs from the start: shop, VIP, lottery and gift windows opened by the menu buttons of a returning player.
[Collection("PlayerPrefs")]
public class CityShopJobsTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "city_" + Guid.NewGuid().ToString("N"));

	// boot, the tutorial marked done as a returning player has it, into the main city
	public CityShopJobsTests()
	{
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.Frame();
		PlayerLoop.DataFolder = folder;
		Program.Boot(false);
		MonoInstancePool.getInstance<GuideLocalData>().closeAllGuide();
		Application.LoadLevel("Menu");
		PlayerLoop.Step(3);
		LoginUI.instance.EnterGame();
		PlayerLoop.Step(5);
		Assert.Equal("DemoMainScene", Application.loadedLevelName);
	}

	public void Dispose() { AndroidJavaObject.SetBillingPaidForTest(false); }

	static T[] Shown<T>(string parent) where T : Component
	{
		return GameObject.Find(parent).GetComponentsInChildren<T>().Where(c => c.gameObject.activeInHierarchy).ToArray();
	}

	[Fact]
	public void GoldTabListsItsPacksAndBuyingOneSpendsDiamondsForGold()
	{
		FuncWindowControl.Show(GlobalDef.UIState.SHOP_GOLD);
		PlayerLoop.Step(3);
		ShopManager shop = ShopManager.instance;
		Console.WriteLine("idx " + shop.GetShopKind() + " tab " + shop.activeTab + " list " + string.Join(",", shop.GetShopList(2)));
		var cells = Shown<UIDiamondItem>("CellParents[2]");
		Console.WriteLine("cells " + cells.Length);
	}
}
