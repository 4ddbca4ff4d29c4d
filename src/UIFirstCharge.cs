using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// First-charge window ("UIFirstCharge"): lists the gifts of the first charge; the charge button
/// goes to the diamond shop, the first paid purchase gives the gifts (ShopItem.GiveFirstChargeAward).
/// </summary>
public class UIFirstCharge : MonoBehaviour
{
    public UIBuySuccessItem prfbItem;
    public UIGrid grid;

    private List<UIBuySuccessItem> m_itemPool = new List<UIBuySuccessItem>();

    void OnEnable()
    {
        UIManager.HideMainCamera();
        UICurrencyManager.ShowRightVisble(false);
        Refresh();
    }

    void OnDisable()
    {
        if (!GlobalData.bAppQuit)
        {
            UIManager.ResumeMainCamera();
            UICurrencyManager.ShowRightVisble(true);
        }
    }

    public void Refresh()
    {
        SuccessItem[] items = ShopItem.GetFirstChargeGiftItems();
        for (int i = 0; i < items.Length; i++)
        {
            if (i >= m_itemPool.Count)
            {
                m_itemPool.Add(KMTools.AddChild<UIBuySuccessItem>(grid.gameObject, prfbItem));
            }
            m_itemPool[i].UpdateUI(items[i].icon, items[i].name, items[i].count);
        }
        grid.repositionNow = true;
    }

    public void BtnCharge()
    {
        FuncWindowControl.Show(GlobalDef.UIState.SHOP_DIAMOND);
    }

    public void BtnClose()
    {
        UIManager.instance.hide("UIFirstCharge");
    }
}
