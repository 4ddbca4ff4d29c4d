/*
 * Lists the pay types from ShopManager.PayTypeSelectArray each time the panel is enabled. Pooled
 * UIPayTypeItem instances are reused by position, and any left over from a longer list stay
 * hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPayTypeSelect : UITipPanel {
    [SerializeField]
    private UIPayTypeItem prfbItem;
    [SerializeField]
    private UIGrid itemGrid;

    List<UIPayTypeItem> m_prfbList = new List<UIPayTypeItem>();

    void Awake() {
        UITipManager.instance.LoginPanel(this);
    }

    void OnEnable()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        HideAllItems();

        ShopManager.PayTypeIndex[] arr = ShopManager.instance.PayTypeSelectArray;
        for (int idx = 0; idx < arr.Length; ++idx)
        {
            ShopManager.PayTypeIndex data = arr[idx];
            UIPayTypeItem item = GetItem(idx);
            item.SetData(data);
        }

        // Integer division spreads the row over 514 units: 3 pay types give 514/4 = 128, and an
        // empty array gives 514.
        itemGrid.cellWidth = 514 / (arr.Length + 1);
        itemGrid.repositionNow = true;
    }

    UIPayTypeItem GetItem(int idx)
    {
        UIPayTypeItem item = null;
        if (idx < m_prfbList.Count)
        {
            item = m_prfbList[idx];
        }
        else
        {
            // A new item is made from prfbItem under the grid only when the pool has no entry at
            // this index.
            item = KMTools.AddChild<UIPayTypeItem>(itemGrid.gameObject, prfbItem, true);
            m_prfbList.Add(item);
        }
        item.Show();
        return item;
    }



    void HideAllItems()
    {
        for (int idx = 0; idx < m_prfbList.Count; ++idx)
        {
            m_prfbList[idx].Hide();
        }
    }


}
