/*
 * Shows the main hero's worn equipment in equipList and maps each equipment type to its slot in
 * equipDict, which EqptCtrl uses to find slots. Awake subscribes to the equipment list's enhance
 * and high-star tip events, and OnDestroy unsubscribes them. Both handlers update a type's slot
 * icon only when that type is in equipDict.
 */
using UnityEngine;
using System.Collections.Generic;

public class EqptHero : MonoBehaviour
{
    private HeroData data
    {
        get
        {
            return HeroManager.instance.getMainHero();
        }
    }

    public EqptHeroSlot[] equipList;
    private EquipmentList equipmentList;
    //通过该字典可以拿其中不为空的装备栏都是什么类型
    public Dictionary<GlobalDef.EquipmentTpye, EqptHeroSlot> equipDict = new Dictionary<GlobalDef.EquipmentTpye, EqptHeroSlot>();

    void Awake()
    {
        equipmentList = data.equipmentList;  
        if (equipmentList != null)
        {
            equipmentList.LoginCanEnhanceTip(new EquipmentList.DelRefreshTips(EventRefreshEnhance));
            equipmentList.LoginHighStarTip(new EquipmentList.DelRefreshTips(EventRefreshStar));
        }
    }


    void OnDestroy()
    {
        if (equipmentList != null)
        {
            // Newly built delegates still unsubscribe, since delegates with the same target and
            // method compare equal.
            equipmentList.LogoutCanEnhanceTip(new EquipmentList.DelRefreshTips(EventRefreshEnhance));
            equipmentList.LogoutHighStarTip(new EquipmentList.DelRefreshTips(EventRefreshStar));
        }
    }
	
    void EventRefreshStar(GlobalDef.EquipmentTpye tp, bool state)
    {
        if (equipDict.ContainsKey(tp) && equipDict[tp] != null)
        {
            equipDict[tp].SetSwitchIcon(state);
        }
    }

    void EventRefreshEnhance(GlobalDef.EquipmentTpye tp, bool state)
    {
        if (equipDict.ContainsKey(tp) && equipDict[tp] != null)
        {
            equipDict[tp].SetEnhanceIcon(state);
        }
    }

    public EqptHeroSlot GetSlot(GlobalDef.EquipmentTpye tp)
    {
        // Throws KeyNotFoundException for a type that Refresh has not added.
        return equipDict[tp];
    }

    public void Refresh()
    {
        equipDict.Clear();
        List<EquipmentItem> equippedList = data.equipmentList.GetEquipment();
        // Type values are 1-based: list entry i-1 goes to equipList[i-1] under type i, so the
        // first worn item maps to type value 1. equipList needs at least as many entries as the
        // list.
        for (int i = 1; i <= equippedList.Count; i++)
        {
            EquipmentItem item = equippedList[i - 1];
            equipList[i - 1].Refresh(item);
            if (item == null)
            {
                equipList[i - 1].HideIcon();
            }
            equipDict.Add((GlobalDef.EquipmentTpye)i, equipList[i - 1]);
        }
        data.refreshProperty();
    }
}
