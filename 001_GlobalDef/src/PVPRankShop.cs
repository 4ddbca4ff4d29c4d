using UnityEngine;

/// <summary>
/// Arena shop window: shows the arena coins and the price of the next refresh, and the bought items.
/// </summary>
public class PVPRankShop : MonoBehaviour
{
    public static PVPRankShop instance = null;

    public UILabel labMoney;        //竞技币
    public UILabel labRefreshCost;  //刷新花费

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    void OnEnable()
    {
        RefreshMoney();
    }

    public void RefreshMoney()
    {
        labMoney.text = "" + UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_PVPCOIN);
        if (labRefreshCost)
        {
            labRefreshCost.text = "" + PVPShopManager.instance.GetCurRefreshCost();
        }
        if (PVPUIManager._instance != null)
        {
            PVPUIManager._instance.RefreshMoney();
        }
    }

    public void ShowSuccess(SuccessItem[] items)
    {
        UIShowSuccessWindow.instance.Show(gameObject, items);
    }

    public void BtnRefresh()
    {
        PVPShopManager.instance.RefreshShop();
    }
}
