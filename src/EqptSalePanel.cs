using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Batch sale of the equipment screen: every bag item whose star is ticked is sold for its system
/// price. Worn items are not in the bag, so they are never sold.
/// </summary>
public class EqptSalePanel : MonoBehaviour
{
    public UIToggle[] tglStars;     //按星级勾选，第 i 个对应 i+1 星
    public UILabel labGold;         //可得金币

    void OnEnable()
    {
        RefreshGold();
    }

    List<EquipmentItem> GetSaleItems()
    {
        List<EquipmentItem> items = new List<EquipmentItem>();
        foreach (EquipmentItem item in BagManager.instance.getEquipmentBag().GetList())
        {
            int idx = item.star - 1;
            // Items with 0 stars or more stars than there are toggles are never selected.
            if (idx >= 0 && idx < tglStars.Length && tglStars[idx].value)
            {
                items.Add(item);
            }
        }
        return items;
    }

    //勾选变化时刷新
    public void RefreshGold()
    {
        int gold = 0;
        foreach (EquipmentItem item in GetSaleItems())
        {
            gold += item.sellsystem;
        }
        if (labGold)
        {
            labGold.text = gold.ToString();
        }
    }

    public void BtnSale()
    {
        List<EquipmentItem> items = GetSaleItems();
        // Nothing ticked shows a tip and changes nothing.
        if (items.Count == 0)
        {
            UITipManager.instance.ShowNormal("Tip_EnhanceEquipNull");
            return;
        }
        int gold = 0;
        // The sale list is its own list, so removing from the bag does not disturb this loop.
        for (int i = 0; i < items.Count; i++)
        {
            gold += items[i].sellsystem;
            BagManager.instance.getEquipmentBag().RemoveItem(items[i]);
        }
        // Gold is added once for the whole batch, after all removals, then the bag is saved.
        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_GOLD, gold, UDStatistics.DataKey.GoldByOther);
        BagManager.instance.saveByType(GlobalDef.ItemType.EQUIPMENT);

        // 重建装备包后选回当前部位
        GlobalDef.EquipmentTpye tp = EqptCtrl.instance.GetCurEquipType();
        // Rebuilt so sold items drop out of the shown slots.
        EqptCtrl.instance.pnlBag.Refresh(tp);
        EqptCtrl.instance.BtnEquipForHero(tp);
        BtnClose();
    }

    public void BtnClose()
    {
        SafeGameObject.SetActiveSafe(gameObject, false);
    }
}
