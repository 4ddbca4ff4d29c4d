/*
 * Holds the hero's worn equipment, one slot for each equipment type 1 through 6, and keeps an
 * EquipmentSets object in step with the slots. SwitchItem moves items between the slots and the
 * equipment bag and updates set bonuses. RefreshHeroEquipmentState checks every slot for a
 * better-star item in the bag or a possible enhancement. It records per-slot tip flags and raises
 * tip and red-point events to subscribers. Login methods replay the current state to each new
 * subscriber.
 */
using System.Collections.Generic;
using System.Linq;
using GlobalDef;
using UnityEngine;

public class EquipmentList {
    public delegate void DelRefreshState(bool state);

    /// <summary>
    /// Combined red-point flag; its setter raises eventRefreshState only when the value changes.
    /// </summary>
    bool mIsTipRedPoint;
    DelRefreshState eventRefreshState;
    public delegate void DelRefreshTips(GlobalDef.EquipmentTpye eType, bool hasTip);
    DelRefreshTips eventRefreshHighStar;
    DelRefreshTips eventRefreshCanEnhance;

    /// <summary>
    /// Per-slot tip flags; their keys are fixed in the constructor, so indexer reads for types 1..6
    /// never throw.
    /// </summary>
    Dictionary<EquipmentTpye, bool> highStarTips = new Dictionary<EquipmentTpye, bool>();
    Dictionary<EquipmentTpye, bool> canEnhanceTips = new Dictionary<EquipmentTpye, bool>();
    /// <summary>
    /// An empty slot holds null; every slot key exists from construction on.
    /// </summary>
    Dictionary<GlobalDef.EquipmentTpye, EquipmentItem> list = new Dictionary<GlobalDef.EquipmentTpye, EquipmentItem>();

    public EquipmentList() {
        // Covers types 1 through 6 inclusive, the same range every loop in this class uses.
        for (int i = 1; i < 7; i++) {
            list.Add((GlobalDef.EquipmentTpye)i, null);
            highStarTips.Add((GlobalDef.EquipmentTpye)i, false);
            canEnhanceTips.Add((GlobalDef.EquipmentTpye)i, false);
        }
        // Created after the slots exist, because it receives this list.
        equipmentSets = new EquipmentSets(this);
    }

    public EquipmentSets equipmentSets { private set; get; }

    public bool isTipRedPoint {
        get { return mIsTipRedPoint; }
        private set {
            if(mIsTipRedPoint != value) {                
                mIsTipRedPoint = value;
                if(eventRefreshState != null) { eventRefreshState(value); }
            }
        }
    }

    public void Refresh() {
        RefreshHeroEquipmentState();
    }


    #region Login Logout
    public void LoginStateChange(DelRefreshState method) {
        eventRefreshState += method;        
        method(isTipRedPoint);
    }
    public void LogoutStateChange(DelRefreshState method) {
        eventRefreshState -= method;
    }

    /// <summary>
    /// Replays each of the six current slot flags to the new handler.
    /// </summary>
    public void LoginHighStarTip(DelRefreshTips method) {
        eventRefreshHighStar += method;
        for(int i = 1;i<7;i++) {
            method((EquipmentTpye)i, highStarTips[(EquipmentTpye)i]);
        }
    }
    public void LogoutHighStarTip(DelRefreshTips method) {
        eventRefreshHighStar -= method;
    }

    public void LoginCanEnhanceTip(DelRefreshTips method) {
        eventRefreshCanEnhance += method;
        for (int i = 1; i < 7; i++) {
            method((EquipmentTpye)i, canEnhanceTips[(EquipmentTpye)i]);
        }
    }
    public void LogoutCanEnhanceTip(DelRefreshTips method) {
        eventRefreshCanEnhance -= method;
    }
    #endregion

    #region Add remove change

    /// <summary>
    /// Rejects an item whose table type differs from tp, returning null. When the slot holds
    /// something else, the incoming item leaves the bag, and the old item returns to the bag only
    /// for normal equips. The slot is then replaced, and set bonuses drop the old item and add the
    /// new one before recomputing. Returns the replaced item, or null when nothing changed.
    /// </summary>
    private EquipmentItem SwitchItem(EquipmentTpye tp, EquipmentItem item, bool isNormalEquip = true) {
        
        EquipmentItem beforeItem = null;
        if (item != null) {
            EquipmentTpye   eType= (GlobalDef.EquipmentTpye)item.equiptype;
            if(tp != eType) {
                Debug.LogError("equipment type Error  equip ty is" + tp.ToString() + "--------cur is " + eType.ToString() + "----id : " +  item.templateID);
                return null;
            }
        }
        if (list.ContainsKey(tp)) {
            if(list[tp] != item) {

                BagManager.instance.getEquipmentBag().RemoveItem(item);
                if(isNormalEquip) {
                    BagManager.instance.getEquipmentBag().AddItem(list[tp]);
                }                

                beforeItem = list[tp];
                list[tp] = item;

                equipmentSets.RemoveEquip(beforeItem);
                equipmentSets.AddEquip(item);
                equipmentSets.RefreshProperty();

                HeroManager.isRefreshEquipListState = true;
            }
            
        }
        else {
            Debug.LogError(" init is error ");
        }       
        return beforeItem;
    }
    /// <summary>
    /// The slot comes from the item's own equiptype, so the type check always passes; a null item
    /// returns null without emptying anything.
    /// </summary>
    public EquipmentItem SwitchItem(EquipmentItem item, bool isNormalEquip = true) {

        if (item == null) { return null; }
        EquipmentTpye type = (GlobalDef.EquipmentTpye)item.equiptype;
        return SwitchItem(type, item, isNormalEquip);
    }
    /// <summary>
    /// Empties the slot as a normal equip, so the previous item goes back to the bag and is
    /// returned.
    /// </summary>
    public EquipmentItem RemoveItem(EquipmentTpye tp) {
        return SwitchItem(tp, null);
    }

    public EquipmentItem GetItemByType(EquipmentTpye tp) {
        if (list.ContainsKey(tp)) {
            return list[tp];
        }
        return null;
    }


    /// <summary>
    /// Nulls every slot without returning items to the bag, then resets the set state.
    /// </summary>
    public void Clear() { 
        for (int i = 1; i < 7; i++) {
            list[(EquipmentTpye)i] = null;
        }
        equipmentSets.Init();
    }
    #endregion

    #region Get Funcs
    public List<EquipmentItem> GetEquipment() {
        // Always six entries, including nulls for empty slots.
        return list.Values.ToList();
    }

    public int GetFight() {
        int sum = 0;
        foreach (var item in list.Values) {
            if (item != null) {
                sum += item.fight;
            }
        }
        return sum;
    }

    public bool HasId(int id) {
        foreach (var item in list.Values) {

            if (item != null && item.templateID == id) {
                return true;
            }
        }
        return false;
    }

    public bool HasItem(EquipmentItem item) {
        if (item == null) { return false; }
        for (int i = 1; i < 7; i++) {
            if (list[(EquipmentTpye)i] == item) { return true; }
        }
        return false;
    }

    #endregion

    #region Tip 红点&高星级可选项

    /// <summary>
    /// All six slots are checked even after a hit, because each check updates its own flags and
    /// events; the red point ends true if any slot found something.
    /// </summary>
    void RefreshHeroEquipmentState() {
        bool findRed = false;
        for (int i = 1; i < 7; i++) {
            if (RefreshHeroEquipmentStateByType((EquipmentTpye)i)) {
                findRed = true;
            }
        }
        isTipRedPoint = findRed;
    }

    /// <summary>
    /// The high-star tip is checked first, and the enhance tip is only considered when there is
    /// none, so at most one tip per slot is true. Both events fire on every call. A hit turns the
    /// red point on at once; a miss leaves isTipRedPoint as it is and only raises HeroManager's
    /// refresh flag when it differs.
    /// </summary>
    public bool RefreshHeroEquipmentStateByType(EquipmentTpye tp) {        
        bool findRed = false;
        EquipmentTpye eType = tp;
        // list[eType] may be null for an empty slot; CanEnhanceLevel below returns false for null.
        if (BagManager.instance.getEquipmentBag().HasHighByStar(list[eType], eType))
        {
            findRed = true;
            highStarTips[eType] = true;
        }
        else {
            highStarTips[eType] = false;
        }
        if(eventRefreshHighStar != null) { eventRefreshHighStar(eType, highStarTips[eType]); }
        if (!highStarTips[eType])
        {
            if (EquipmentItem.CanEnhanceLevel(list[eType]))
            {
                findRed = true;
                canEnhanceTips[eType] = true;
            }
            else {   canEnhanceTips[eType] = false;  }
            
        }
        else {
            canEnhanceTips[eType] = false;
        }
        if (eventRefreshCanEnhance != null) { eventRefreshCanEnhance(eType, canEnhanceTips[eType]); }

        if (findRed) { isTipRedPoint = findRed;  }
        else {
            if(isTipRedPoint != findRed) {
               HeroManager.isRefreshEquipListState = true;
            }
        }

        return findRed;
    }

	public bool IsHighStarByType(EquipmentTpye tp){
        if (highStarTips.ContainsKey(tp))
        {
            return highStarTips[tp];
        }
        return false;
	}


    #endregion

    #region Test备用

    /// <summary>
    /// Adds a million exp to each worn item; the exp setter still caps at max level or at the
    /// hero-level limit.
    /// </summary>
    public void TestEquipmentTOMax()
    {
        foreach (var item in list.Values) {
            if (item != null){
                item.TestAddExp(1000000);
            }
        }
    }

	//装备一级属性——武器属性
	//手套的装备套装效果是根据武器的类型加的，所以相关的加成属性需要从武器上取
	List<AttributeData> m_curAttributeList = new List<AttributeData>();
	/// <summary>
	/// Attributes come only from the weapon, not from the set bonuses.
	/// </summary>
	public List<AttributeData> GetCurAttribute()
	{
		List<AttributeData> curAttributeList = GetCurAttributeByWeapon();
		return curAttributeList;	
	}
    
    private List<AttributeData> GetCurAttributeBySets()
    {
        return equipmentSets.GetCurAttribute();
	}
	/// <summary>
	/// Clears and refills one shared list, so each call overwrites the list returned by the
	/// previous call. It holds one entry from the weapon's type1 and three parameters when type1 is
	/// above 0, and is empty otherwise.
	/// </summary>
	private List<AttributeData> GetCurAttributeByWeapon()
	{
		m_curAttributeList.Clear();
		EquipmentItem item = GetItemByType(GlobalDef.EquipmentTpye.E_WEAPON);
		if(item != null)
		{
			int type = StaticEquipment.Instance().getInt(item.templateID, "type1");
            if (type > 0)
            {
                AttributeData attData = new AttributeData();
                attData.att_type = (GlobalDef.AtkDamageAttribute)type;
                attData.att_param1 = StaticEquipment.Instance().getFloat(item.templateID, "parameter1");
                attData.att_param2 = StaticEquipment.Instance().getFloat(item.templateID, "parameter2");
                attData.att_param3 = StaticEquipment.Instance().getFloat(item.templateID, "parameter3");
                m_curAttributeList.Add(attData);
            }
		}
		return m_curAttributeList;
	}

    /// <summary>
    /// 装备最小打磨等级
    /// </summary>
    public int GetMinStepLevel()
    {
        // Follows the weapon only, matching GetCurAttribute.
        int level = GetMinStepLevelByWeapon();
        return level;
    }

    private int GetMinStepLevelBySets()
    {
        // 99999 sits above any step level the setter allows (at most 10), so the first worn item
        // always replaces it; with no items worn the result is 0.
        int minStepLevel = 99999;
        bool haveEquip = false;
        foreach (var item in list)
        {
            if (item.Value != null)
            {
                if (item.Value.stepLevel < minStepLevel)
                {
                    minStepLevel = item.Value.stepLevel;
                    haveEquip = true;
                }
            }
        }
        int minLevel = 0;
        if (haveEquip)
        {
            minLevel = minStepLevel;
        }
        return minLevel;
    }
    /// <summary>
    /// Returns the weapon's stepLevel when its type1 attribute is above 0, and 0 when there is no
    /// weapon or no such attribute.
    /// </summary>
    private int GetMinStepLevelByWeapon()
    {
        int minLevel = 0;
        EquipmentItem item = GetItemByType(GlobalDef.EquipmentTpye.E_WEAPON);
        if (item != null)
        {
            int type = StaticEquipment.Instance().getInt(item.templateID, "type1");
            if (type > 0)
            {
                minLevel = item.stepLevel;
            }
        }
        return minLevel;
    }
    #endregion
}
