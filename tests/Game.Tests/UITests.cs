using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// UI framework: windows opened by name through the menu buttons' FuncWindowControl, and the "not enough money" tip of a purchase.
[Collection("PlayerPrefs")]
public class UITests
{
	public UITests()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "ui_" + System.Guid.NewGuid().ToString("N"));
		MonoInstancePool.ResetAllInstance();
		// an empty scene: no windows or tips left from other tests
		SceneTable.Scenes["UITests"] = () => { };
		Application.LoadLevel("UITests");
		PlayerLoop.Step(1);
	}

	[Fact]
	public void MenuButtonsOpenToggleAndGoBack()
	{
		UIManager ui = SceneTable.Add<UIManager>(new GameObject("UIManager"));

		FuncWindowControl.Show(GlobalDef.UIState.CUSTOM_GAME);
		Assert.True(ui.isActive("CustomPanel"));
		Assert.False(UIManager.IsAllHide());

		// another menu window closes the first
		FuncWindowControl.Show(GlobalDef.UIState.UI_PLAYER);
		Assert.True(ui.isActive("AccountData"));
		Assert.False(ui.isActive("CustomPanel"));
		Assert.NotNull(Object.FindObjectOfType(typeof(AccountData)));

		// the avatar window opens on top; hiding it goes back to the window under it
		FuncWindowControl.Show(GlobalDef.UIState.UI_AVATARSET);
		Assert.True(ui.isActive("UIHeadSetting"));
		ui.hide("UIHeadSetting");
		Assert.False(ui.isActive("UIHeadSetting"));
		Assert.True(ui.isActive("AccountData"));

		// the same button again closes its window
		FuncWindowControl.Show(GlobalDef.UIState.UI_PLAYER);
		Assert.True(UIManager.IsAllHide());

		FuncWindowControl.Show(GlobalDef.UIState.CUSTOM_GAME);
		FuncWindowControl.Show(GlobalDef.UIState.UI_BACK_CITY);
		Assert.True(UIManager.IsAllHide());
	}

	[Fact]
	public void BuyingWithTooFewDiamondsShowsMoneyNotEnough()
	{
		ShopManager shop = ShopManager.instance;
		shop.readData();
		var items = shop.ShopItemDics.First(d => d.Value.Values.Any(i => i.costType == CostType.Diamond && (int)(float)i.cost > 0));
		ShopItem item = items.Value.Values.First(i => i.costType == CostType.Diamond && (int)(float)i.cost > 0);
		shop.SetShopIdex((GlobalDef.ShopIndex)items.Key);
		UserData.instance.diamond = 0;
		shop.isPaying = false;

		shop.Buy(item.id);

		UITipManager tip = UITipManager.instance;
		Assert.True(tip.pnlMoney.gameObject.activeSelf);
		Assert.Equal(TextDataManager.GetText("Tip_NoDiamond"), tip.pnlMoney.labContent.text);
		Assert.Equal(0, UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND));

		tip.BtnCancel();
		Assert.False(tip.pnlMoney.gameObject.activeSelf);
	}
}
