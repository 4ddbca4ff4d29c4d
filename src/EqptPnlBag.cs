using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Equipment bag of the equipment screen: lists the items of one equipment type, the worn one first,
/// and keeps per type the bag slot that shows the worn item (null when nothing is worn).
/// </summary>
public class EqptPnlBag : MonoBehaviour
{
    public EqptSlot prbSlot;        //装备格子预制体
    public UIGrid grdSlot;
    public UIScrollView scvSlot;
    public UILabel labCount;        //装备包数量

    //当前显示的装备格子，已装备的在第一格
    public List<EqptSlot> curSlots = new List<EqptSlot>();
    //各部位已装备道具在装备包中的格子
    public Dictionary<GlobalDef.EquipmentTpye, EqptSlot> equipedSlot = new Dictionary<GlobalDef.EquipmentTpye, EqptSlot>();

    /// <summary>
    /// Starts at weapon and is remembered, so Init rebuilds the type that was shown last.
    /// </summary>
    GlobalDef.EquipmentTpye curType = GlobalDef.EquipmentTpye.E_WEAPON;

    public void Init()
    {
        // Rebuilt for the last type shown, because reopening the screen keeps the same hero slot and
        // the controller does not call Refresh again.
        Refresh(curType);
    }

    public void Refresh(GlobalDef.EquipmentTpye tp)
    {
        curType = tp;
        ClearSlots();
        // 只有当前部位有格子，其余部位置空
        for (int i = 1; i < 7; i++)
        {
            // Every type 1 to 6 gets an entry, so later lookups by key find null rather than a
            // missing key.
            equipedSlot[(GlobalDef.EquipmentTpye)i] = null;
        }

        EquipmentItem worn = HeroManager.instance.getMainHero().equipmentList.GetItemByType(tp);
        EqptSlot wornSlot = null;
        if (worn != null)
        {
            // The worn item is added before the bag items, so it is always slot 0 when something
            // is worn.
            wornSlot = AddSlot(worn);
            wornSlot.SetHeroEquip(true);
        }
        // Set after the reset loop, so only the current type keeps a slot.
        equipedSlot[tp] = wornSlot;

        // 同部位的装备按星级、等级从高到低
        List<EquipmentItem> items = BagManager.instance.getEquipmentBag().GetList().FindAll(it => it.e_Type == tp);
        // Higher star first, then higher showLevel; e.g. a 5-star goes before a 4-star, and of two
        // 5-stars level 30 goes before level 20.
        items.Sort((a, b) => a.star != b.star ? b.star - a.star : b.showLevel - a.showLevel);
        for (int i = 0; i < items.Count; i++)
        {
            AddSlot(items[i]);
        }

        // Runs after all slots are added, since it walks curSlots.
        RefreshIsStarTip();
        UpdateGrid();
        RefreshCount();
        if (scvSlot)
        {
            scvSlot.ResetPosition();
        }
    }

    EqptSlot AddSlot(EquipmentItem item)
    {
        EqptSlot slot = KMTools.AddChild<EqptSlot>(grdSlot.gameObject, prbSlot);
        SafeGameObject.SetActiveSafe(slot.gameObject, true);
        slot.Refresh(item);
        slot.SetHeroEquip(false);
        slot.eventOnClick = EventClickSlot;
        slot.eventOnDestroy = EventDestroySlot;
        curSlots.Add(slot);
        return slot;
    }

    void ClearSlots()
    {
        for (int i = 0; i < curSlots.Count; i++)
        {
            if (curSlots[i] != null)
            {
                // Cleared so this destroy does not call EventDestroySlot and touch curSlots or
                // equipedSlot.
                curSlots[i].eventOnDestroy = null;
                // Hidden at once, because Destroy only takes effect at the end of the frame.
                SafeGameObject.SetActiveSafe(curSlots[i].gameObject, false);
                Destroy(curSlots[i].gameObject);
            }
        }
        curSlots.Clear();
    }

    void EventClickSlot(EqptSlot slot)
    {
        EqptCtrl.instance.BtnTapEquip(slot);
    }

    //格子的道具被清空时移出列表
    void EventDestroySlot(EqptSlot slot)
    {
        curSlots.Remove(slot);
        // If the removed slot showed the worn item, the type is left with no worn slot.
        if (equipedSlot.ContainsKey(curType) && equipedSlot[curType] == slot)
        {
            equipedSlot[curType] = null;
        }
        UpdateGrid();
    }

    public void DeleteSlot(EquipmentItem item)
    {
        EqptSlot slot = GetSlotByItem(item);
        if (slot != null)
        {
            EventDestroySlot(slot);
            // EventDestroySlot was already run by hand, so the callback is cleared to keep it from
            // running twice.
            slot.eventOnDestroy = null;
            SafeGameObject.SetActiveSafe(slot.gameObject, false);
            Destroy(slot.gameObject);
        }
    }

    public EqptSlot GetSlotByItem(EquipmentItem item)
    {
        for (int i = 0; i < curSlots.Count; i++)
        {
            if (curSlots[i] != null && curSlots[i].item == item)
            {
                return curSlots[i];
            }
        }
        return null;
    }

    public List<EqptSlot> GetCurEquipment()
    {
        // Returns the live list, so callers see later adds and removals.
        return curSlots;
    }

    public void UpdateGrid()
    {
        if (grdSlot)
        {
            grdSlot.Reposition();
        }
    }

    public void RefreshCount()
    {
        if (labCount)
        {
            // Count of the current type only, shown against the bag-wide maximum.
            labCount.text = BagManager.instance.getEquipmentBag().GetNumByType(curType) + "/" + EquipmentBag.MAX_VALUE;
        }
    }

    //比身上装备星级高的显示替换提示
    public void RefreshIsStarTip()
    {
        EquipmentItem worn = HeroManager.instance.getMainHero().equipmentList.GetItemByType(curType);
        int star = worn != null ? worn.star : 0;
        for (int i = 0; i < curSlots.Count; i++)
        {
            EqptSlot slot = curSlots[i];
            if (slot != null && slot.item != null)
            {
                // The worn item never gets the icon; with nothing worn the bar is star 0, so every
                // item above 0 stars gets it.
                slot.SetSwitchIcon(slot.item != worn && slot.item.star > star);
            }
        }
    }

    public void HideRPFromEquipment()
    {
        for (int i = 0; i < curSlots.Count; i++)
        {
            if (curSlots[i] != null)
            {
                curSlots[i].SetRedPoint(false);
            }
        }
    }
}
