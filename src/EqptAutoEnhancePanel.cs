/*
 * Picks enhancement materials for the currently selected equipment automatically, shows them, and
 * applies the enhancement. Refresh scans the material bag and adds one unit at a time to a
 * per-material count dictionary and a flat unit list, for as long as the gold and level checks
 * pass. OnEnable rebuilds the slot grid from that dictionary and shows the level the list's total
 * exp would reach. BtnEnhance asks for confirmation first when only a fallback material was
 * chosen. EnhanceEvent spends the cost and exp, removes one bag unit per list entry, saves, and
 * refreshes the parent panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EqptAutoEnhancePanel : MonoBehaviour 
{
    [SerializeField]
    EqptPanelEnhance pnlEnhance;
    [SerializeField]
    UILabel labCost;
    [SerializeField]
    MTLSlot prbMatSlot;
    [SerializeField]
    UIGrid grdSlot;
    [SerializeField]
    UILabel labDesc;
    [SerializeField]
    EqptSelectMatPanel pnlSelectMat;

    /// <summary>
    /// Last level written into labDesc, so the level setter rewrites the label only when the level
    /// changes.
    /// </summary>
    int mLv;
    /// <summary>
    /// Set by Refresh when the scan picked nothing and AddOnlyOneItem supplied a single unit;
    /// BtnEnhance then shows a confirmation before enhancing.
    /// </summary>
    bool isOutOfExp = false;
    /// <summary>
    /// addDict counts units per distinct material for the slot display, while items holds one entry
    /// per unit for exp, cost and bag deduction; AddItem keeps both in step.
    /// </summary>
    Dictionary<EquipMatItem, int> addDict = new Dictionary<EquipMatItem, int>();
    List<EquipMatItem> items = new List<EquipMatItem>();

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Starts at -1 so the first real cost, even 0, counts as a change and reaches the label.
    /// </summary>
    int mCost = -1;
    public int cost
    {
        get
        {
            return mCost;
        }
        private set
        {
            if (value != mCost)
            {
                mCost = value;
                if (labCost)
                    labCost.text = mCost.ToString();
            }
        }
    }

    EquipmentItem selectItem
    {
        get
        {
            return EqptCtrl.instance.selectSlot.item;
        }
    }

    /// <summary>
    /// Recomputed from the whole unit list on every read, so it always matches the current
    /// selection.
    /// </summary>
    int exp
    {
        get
        {
            return EquipMatItem.GetExp(items.ToArray());
        }
    }

    int level
    {
        set
        {
            if (mLv != value)
            {
                mLv = value;
                if (labDesc)
                {
                    string text = TextDataManager.GetText("UI_TEXT_UPGRADE_EQUIPMENT_TIP");
                    labDesc.text = string.Format(text, mLv);
                }
            }
        }
    }

    void OnEnable()
    {
        // Slots are destroyed and rebuilt on every enable, one per distinct material, showing its
        // unit count.
        KMTools.DestroyChildren(grdSlot.transform);
        for (int i = 0; i < addDict.Count; i ++)
        {
            var slot = KMTools.AddChild<MTLSlot>(grdSlot.gameObject, prbMatSlot);
            slot.Refresh(addDict.ElementAt(i).Key);
            slot.SetNum(addDict.ElementAt(i).Value);
        }

        // 根据当前选择的装备类型，和需要加的经验去计算装备等级
        level = EquipmentItem.GetAfterEnhance(selectItem, exp).showLevel;

        grdSlot.Reposition();
    }

    void AddItem(EquipMatItem item)
    {
        if (addDict.ContainsKey(item))
        {
            addDict[item] ++;
        }
        else
        {
            addDict.Add(item, 1);
        }
        items.Add(item);
    }

    public void Refresh()
    {
        addDict.Clear();
        items.Clear();

        var smList = BagManager.instance.getMaterialBag().GetDict();
        // 根据规则选择Items
        int addexp = 0;
        int coin = 0;
        // A trial copy built from template, level and exp, so test exp can be added without
        // touching the selected item.
        var testeqpt = new EquipmentItem(selectItem.templateID, selectItem.enhanceLevel, selectItem.exp);
        for (int defaultID = 510001; defaultID < 510006; defaultID ++)
        {
            if (smList.ContainsKey(defaultID))
            {
                var item = smList[defaultID];
                var matItem = item as EquipMatItem;
                // Each unit passes four checks in order. Example: with gold 100 and 30 coin per
                // unit, units one to three total 90 and are added, and the fourth brings coin to
                // 120 and breaks. Coin keeps that 120, so each later ID also stops at its first
                // unit. A break leaves only this inner loop.
                for (int i = 0; i < matItem.haveNum; i ++)
                {
                    addexp = matItem.gainExp;
                    coin += matItem.coin;
                    if (coin > UserData.instance.gold)
                        break;

                    if (testeqpt.IsMaxLevel())
                        break;

                    if (EquipmentItem.IsOutOfLevel(testeqpt, addexp))
                        break;

                    testeqpt.TestAddExp(addexp);
                    // The unit that reaches the high level is still kept, then scanning of this ID
                    // stops.
                    if (testeqpt.IsHighLevel())
                    {
                        AddItem(matItem);
                        break;
                    }
                    else
                    {
                        AddItem(matItem);
                    }
                }
            }
        }

        // An empty selection falls back to a single unit so enhancing is still possible, flagged
        // for confirmation.
        if (items.Count == 0)
        {
            AddOnlyOneItem();
            isOutOfExp = true;
        }
        else
        {
            isOutOfExp = false;
        }

        cost = EquipMatItem.GetCost(items.ToArray());
    
    }

    
    /// <summary>
    /// Adds one unit of the first present ID, without any gold or level check.
    /// </summary>
    void AddOnlyOneItem()
    {
        var smList = BagManager.instance.getMaterialBag().GetDict();
        for (int defaultID = 510001; defaultID < 510006; defaultID++)
        {
            if (smList.ContainsKey(defaultID))
            {
                var item = smList[defaultID];
                var matItem = item as EquipMatItem;
                AddItem(matItem);
                return;
            }
        }
        Debug.Log("Added one item to auto!!!");
    }

    #region Button Events
    public void BtnEnhance()
    {
        if (isOutOfExp)
        {
            UITipManager.instance.ShowAreYouSure(null, "Tip_EquipLimit", EnhanceEvent, null);
        }
        else
        {
            EnhanceEvent();
        }
    }

    /// <summary>
    /// The enhance call runs before the bag deduction and saves, and the parent panel is refreshed
    /// only after the saves, ending with the auto panel closed.
    /// </summary>
    void EnhanceEvent()
    {
        selectItem.EnhanceEquip(cost, 0, exp);

        for (int i = 0; i < items.Count; i ++)
        {
            EquipMatItem mat = items[i];
            if (mat != null)
                BagManager.instance.getMaterialBag().addToNum((int)mat.templateID, -1);
        }

        BagManager.instance.saveByType(1);
        BagManager.instance.saveByType(2);
        HeroManager.instance.saveMainHero();
        HeroManager.instance.getMainHero().equipmentList.RefreshHeroEquipmentStateByType(EqptCtrl.instance.GetCurEquipType());
        // 刷新红点
        EqptCtrl.instance.RefreshUpgradeRedPoint();
        EqptCtrl.instance.RefreshInheritRedPoint();
        if (pnlSelectMat)
            pnlSelectMat.RemoveAll();
        pnlEnhance.RefreshAutoEnhancePanel();
        pnlEnhance.RefreshMat();
        pnlEnhance.EffectForSelectSlot();
        pnlEnhance.BtnCloseAutoEnhancePanel();
    } 
    #endregion


    /// <summary>
    /// True after any Refresh that found at least one of the scanned IDs in the bag, fallback
    /// included.
    /// </summary>
    public bool IsCanEnhance()
    {
        return items.Count > 0;
    }
}
