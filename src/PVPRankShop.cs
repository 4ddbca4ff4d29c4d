using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Arena shop window: shows the arena coins and the price of the next refresh, and the bought items.
/// </summary>
public class PVPRankShop : MonoBehaviour
{
    /// <summary>
    /// Set by the Awake of the latest window.
    /// </summary>
    public static PVPRankShop instance = null;

    public UILabel labMoney;        //竞技币
    public UILabel labRefreshCost;  //刷新花费
    public UILabel labItem;         //商品项prefab
    List<UILabel> items = new List<UILabel>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // A newer window may have taken instance since this one's Awake, so its reference must
        // survive.
        if (instance == this)
        {
            instance = null;
        }
    }

    void OnEnable()
    {
        RefreshMoney();
        RefreshList();
    }

    void Update()
    {
        // Polled every frame. RefreshList clears the flag itself.
        if (PVPShopManager.instance.isDirty)
        {
            RefreshList();
        }
    }

    // 每格: 名称 x数量 价格(已买为 -)
    void RefreshList()
    {
        // Cleared before the rebuild, so a change made during the rebuild marks the list dirty
        // again.
        PVPShopManager.instance.isDirty = false;
        List<int> list = PVPShopManager.instance.GetCurShopList();
        for (int i = 0; i < list.Count; ++i)
        {
            // Labels are only ever added, and they are reused on later refreshes.
            if (i >= items.Count)
            {
                UILabel lab = Object.Instantiate(labItem) as UILabel;
                lab.name = "item" + i;
                lab.transform.parent = labItem.transform.parent;
                // 点格子购买该格
                int index = i;
                UIEventListener.Get(lab.gameObject).onClick = go => BtnBuy(index);
                items.Add(lab);
            }
            PVPShopData data = PVPShopManager.GetStaticData(list[i]);
            // Only the first show item of a goods entry is displayed.
            SuccessItem show = data.GetShowItems()[0];
            items[i].text = show.name + " x" + show.count + " " + (data.bought ? "-" : "" + StaticCompetition_shop.Instance().getInt(list[i], "price"));
        }
    }

    public void BtnBuy(int index)
    {
        // The index is looked up in the list as it stands at click time.
        int id = PVPShopManager.instance.GetCurShopList()[index];
        if (!PVPShopManager.GetStaticData(id).bought)
        {
            PVPShopManager.instance.Buy(id, StaticCompetition_shop.Instance().getInt(id, "price"));
        }
    }

    public void RefreshMoney()
    {
        labMoney.text = "" + UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_PVPCOIN);
        // The refresh-cost label is optional in the prefab.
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
