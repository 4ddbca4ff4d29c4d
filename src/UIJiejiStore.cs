/*
 * Sells jieji coins for diamonds in three fixed packs: 1 coin for 200 diamonds, 10 for 1800 and 50
 * for 8000. Each OnBuyGold handler checks the diamond balance with CheckMoney. It then either asks
 * for confirmation through UITipManager, passing its matching callback, or calls that callback
 * directly. The callback shows a success popup, credits the coins, debits the diamonds and
 * refreshes the coin label. OnClean closes the store and shows the main panel of
 * UIJiejiSelectScene again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIJiejiStore : MonoBehaviour {
    public UILabel m_gold;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        SetGold((int)UserData.instance.jieji_money);

    }

   

    /// <summary>
    /// The diamond check runs here, before any prompt; BuyGold1Delay_CB itself does not check the
    /// balance.
    /// </summary>
    public void OnBuyGold1()
    {
        if (!CheckMoney(200))
        {
            return;
        }

        // When ShopManager requires confirmation, the purchase happens only through the prompt's
        // accept callback. The message shows the price, here 200.
        if (ShopManager.bNeedConfirmByPayDiamond)
        {
            string payTextInfo = string.Format(TextDataManager.GetText("Tip_PayByDiamond"), 200);
            UITipManager.instance.ShowAreYouSure(null, payTextInfo, BuyGold1Delay_CB, null);
        }
        else
        {
            BuyGold1Delay_CB();
        }
    }

    private void BuyGold1Delay_CB()
    {
        List<SuccessItem> itemsInfo = new List<SuccessItem>();
        SuccessItem startSuccess = new SuccessItem("JJ_B", TextDataManager.GetText("UI_TEXT_ITEM_NAME_ARCADE_COIN"), 1);
        itemsInfo.Add(startSuccess);
        // The popup shows the arcade-coin item with a count of 1, before the balances change.
        UIShowSuccessWindow.instance.Show(gameObject, itemsInfo.ToArray());

        // Coins are credited before diamonds are debited. Both changes are logged under the
        // BuyJiejiMoney statistics key.
        UserData.instance.addMoney((int)GlobalDef.MoneyType.MONET_JIEJI, 1, UDStatistics.DataKey.BuyJiejiMoney);
        UserData.instance.addMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND, -200, UDStatistics.DataKey.BuyJiejiMoney);
        // The label reads jieji_money back after the credit, so 4 coins become 5.
        SetGold((int)UserData.instance.jieji_money);
    }

    public void OnBuyGold2()
    {
        if (!CheckMoney(1800))
        {
            return;
        }

        if (ShopManager.bNeedConfirmByPayDiamond)
        {
            string payTextInfo = string.Format(TextDataManager.GetText("Tip_PayByDiamond"), 1800);
            UITipManager.instance.ShowAreYouSure(null, payTextInfo, BuyGold2Delay_CB, null);
        }
        else
        {
            BuyGold2Delay_CB();
        }
    }

    private void BuyGold2Delay_CB()
    {
        List<SuccessItem> itemsInfo = new List<SuccessItem>();
        // Same flow as the first pack, with 10 coins for 1800 diamonds.
        SuccessItem startSuccess = new SuccessItem("JJ_B", TextDataManager.GetText("UI_TEXT_ITEM_NAME_ARCADE_COIN"), 10);
        itemsInfo.Add(startSuccess);
        UIShowSuccessWindow.instance.Show(gameObject, itemsInfo.ToArray());

        UserData.instance.addMoney((int)GlobalDef.MoneyType.MONET_JIEJI, 10, UDStatistics.DataKey.BuyJiejiMoney);
        UserData.instance.addMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND, -1800, UDStatistics.DataKey.BuyJiejiMoney);
        SetGold((int)UserData.instance.jieji_money);
    }

    public void OnBuyGold3()
    {
        if (!CheckMoney(8000))
        {
            return;
        }

        if (ShopManager.bNeedConfirmByPayDiamond)
        {
            string payTextInfo = string.Format(TextDataManager.GetText("Tip_PayByDiamond"), 8000);
            UITipManager.instance.ShowAreYouSure(null, payTextInfo, BuyGold3Delay_CB, null);
        }
        else
        {
            BuyGold3Delay_CB();
        }        
    }

    private void BuyGold3Delay_CB()
    {
        List<SuccessItem> itemsInfo = new List<SuccessItem>();
        // Same flow as the first pack, with 50 coins for 8000 diamonds.
        SuccessItem startSuccess = new SuccessItem("JJ_B", TextDataManager.GetText("UI_TEXT_ITEM_NAME_ARCADE_COIN"), 50);
        itemsInfo.Add(startSuccess);
        UIShowSuccessWindow.instance.Show(gameObject, itemsInfo.ToArray());

        UserData.instance.addMoney((int)GlobalDef.MoneyType.MONET_JIEJI, 50, UDStatistics.DataKey.BuyJiejiMoney);
        UserData.instance.addMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND, -8000, UDStatistics.DataKey.BuyJiejiMoney);
        SetGold((int)UserData.instance.jieji_money);
    }

    /// <summary>
    /// Returns true when the diamond balance is at least the price. For example, 199 diamonds fail
    /// a price of 200 and show the Tip_NoDiamond prompt.
    /// </summary>
    private bool CheckMoney(int money)
    {
        int diamond = UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND);
        if (diamond < money)
        {
            UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
            return false;
        }
        return true;
    }
    /// <summary>
    /// The store hid the hub's main panel when it opened, so closing the store shows that panel
    /// again.
    /// </summary>
    public void OnClean() {
        this.gameObject.SetActive(false);
        UIJiejiSelectScene.instance().ShowMain(true);
    }

    public void SetGold(int gold)
    {
        m_gold.text = string.Empty + gold;
    }


}
