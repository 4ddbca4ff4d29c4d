/*
 * Moves one equipment item's experience into the item held by EqptCtrl's selectSlot, and charges
 * the cost item's inheritCost in gold. OnEnable loads the selected item into inheritSlot and
 * clears the cost side. SetCostItem checks a clicked slot, fills costSlot and shows a preview in
 * addSlot. BtnInherit checks both items and the gold, and asks for confirmation when IsOutOfLevel
 * is true. EventInherit then applies the change, saves, and resets the cost side. costSelectSlot,
 * mGoSelected and addItem are the state these methods share.
 */
using UnityEngine;
using SimpleJson;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Moves the experience of a sacrificed item into the selected item for a gold cost, with a preview
/// of the result.
/// </summary>
public class EqptPanelInherit : EqptPanel
{
    /// <summary>
    /// pnlSelected and pnlDontSelect are always switched as opposites. pnlSelected is shown only
    /// while both an inherit item and a cost item are present.
    /// </summary>
    [SerializeField] GameObject pnlSelected;
    [SerializeField] GameObject pnlDontSelect;
    [SerializeField] EqptSlot inheritSlot;
    [SerializeField] EqptSlot costSlot;
    [SerializeField] EqptSlot addSlot;

    /// <summary>
    /// Holds the preview result only. It is rebuilt on each valid selection and is never written
    /// back to real data.
    /// </summary>
    private EquipmentItem addItem;

    [SerializeField] GameObject prbSelect;
    /// <summary>
    /// Backing field for goSelected. OnDisable reads this field rather than the property, so
    /// closing the panel never creates the marker.
    /// </summary>
    GameObject mGoSelected;
    [SerializeField] ToggleCtrl btnInherit;
    [SerializeField] UILabel labCost;

    [SerializeField] UIPlayTween eff01;
    [SerializeField] UIPlayTween eff02;
    [SerializeField] UIPlayTween eff03;

    /// <summary>
    /// Created on first access under the selected slot; OnEnable re-parents it each time.
    /// </summary>
    GameObject goSelected
    {
        get
        {
            if (mGoSelected == null)
            {
                mGoSelected = KMTools.AddGameObj(EqptCtrl.instance.selectSlot.gameObject, prbSelect);
            }
            return mGoSelected;
        }
    }

    /// <summary>
    /// Backing field for costSelectSlot. Its setter keeps EqptCtrl's select box in step with it
    /// when the slot changes.
    /// </summary>
    EqptSlot mSlot;
    EqptSlot costSelectSlot
    {
        get
        {
            return mSlot;
        }
        // Assigning the slot that is already held clears it, so a second click deselects. In that
        // case the select box is not updated here.
        set
        {
            if (mSlot != value)
            {
                mSlot = value;
                if (mSlot)
                {
                    EqptCtrl.instance.SetSelectBox(mSlot.transform);
                }
                else
                {
                    EqptCtrl.instance.SetSelectBox(null);
                }
            }
            else
            {
                // The null check makes assigning null to an already empty slot do nothing at all.
                if (mSlot == value && mSlot != null)
                {
                    mSlot = null;
                }
            }
        }
    }

    void Start()
    {
        // A click on costSlot itself clears the cost choice, because BtnCostSlot ignores its
        // argument and passes null.
        costSlot.eventOnClick += BtnCostSlot;
    }
    void OnEnable()
    {
        // Closes the panel at once when no equipment is selected, because every later step reads
        // selectSlot.item.
        if (EqptCtrl.instance.selectSlot == null || EqptCtrl.instance.selectSlot.item == null)
        {
            UITipManager.instance.ShowNormal("Tip_InheritEquipNull");
            EqptCtrl.instance.BtnCloseSecondPanel();
            return;
        }
        // Each enable reloads the inherit item and clears the cost item and the preview, so an
        // earlier choice does not carry over.
        inheritSlot.Refresh(EqptCtrl.instance.selectSlot.item);
        SetCostItem(null);
        addSlot.Refresh(null);
        if (goSelected)
        {
            SafeGameObject.SetActiveSafe(goSelected, false);
            // The marker is moved under the current selectSlot, since the selection can differ
            // from the one that was current when the marker was created.
            goSelected.transform.parent = EqptCtrl.instance.selectSlot.transform;
            goSelected.transform.localPosition = Vector3.zero;
            goSelected.transform.localScale = Vector3.one;
            SafeGameObject.SetActiveSafe(goSelected, true);
        }
    }
    void OnDisable()
    {
        if (mGoSelected)
        {
            SafeGameObject.SetActiveSafe(mGoSelected, false);
        }
        if (eff01)
        {
            SafeGameObject.SetActiveSafe(eff01.gameObject, false);
        }
        if (eff02)
        {
            SafeGameObject.SetActiveSafe(eff02.gameObject, false);
        }
        if (eff03)
        {
            SafeGameObject.SetActiveSafe(eff03.gameObject, false);
        }
        // On close, the select box goes back to the main selected slot, because the cost slot may
        // have held it.
        EqptCtrl.instance.SetSelectBox(EqptCtrl.instance.selectSlot != null ? EqptCtrl.instance.selectSlot.transform : null);
    }
    /// <summary>
    /// Left empty: this panel reads its data from EqptCtrl in OnEnable and not through Refresh.
    /// </summary>
    public override void Refresh(EquipmentItem item)
    {
    }
    /// <summary>
    /// A null or empty slot clears the cost side. Choosing the inherit item itself, or an item that
    /// cannot be inherited, returns early and leaves the previous choice in place.
    /// </summary>
    public void SetCostItem(EqptSlot slot)
    {
        if (slot != null && slot.item != null)
        {
            if (inheritSlot.item != null)
            {
                // Selecting the item that is being inherited into is ignored.
                if (inheritSlot.item == slot.item)
                {
                    return;
                }
            }
            if (!EquipmentItem.CanInherit(slot.item))
            {
                UITipManager.instance.ShowNormal("Tip_CanNotInherit");
                return;
            }

            // costSelectSlot may come back null because a repeat selection toggles it off.
            costSelectSlot = slot;
            if (costSelectSlot == null)
            {
                SetCostSlotToNull();
            }
            else
            {
                EquipmentItem tmpCost = costSelectSlot.item;
                costSlot.Refresh(tmpCost);
                EquipmentItem tmpInherit = inheritSlot.item;
                if (tmpInherit != null && costSlot.item != null)
                {
                    SafeGameObject.SetActiveSafe(pnlSelected, true);
                    SafeGameObject.SetActiveSafe(pnlDontSelect, false);
                    // The preview works on copies built from LocalEquipData, so the real items are
                    // not changed until EventInherit.
                    addItem = new EquipmentItem(
                        new LocalEquipData((int)tmpInherit.templateID, (int)tmpInherit.enhanceLevel,
                            (int)tmpInherit.exp, 0));
                    // addSlot is refreshed only when InheritEquip on the copy returns true.
                    if (addItem.InheritEquip(new EquipmentItem(new LocalEquipData(
                                (int)tmpCost.templateID, (int)tmpCost.enhanceLevel, (int)tmpCost.exp, 0))))
                    {
                        addSlot.Refresh(addItem);
                    }
                    if (labCost)
                    {
                        // Adding string.Empty turns the numeric cost into label text.
                        labCost.text = costSlot.item.inheritCost + string.Empty;
                    }
                    if (btnInherit)
                    {
                        // The inherit button is only enabled when the cost is positive.
                        btnInherit.SetObject(costSlot.item.inheritCost > 0);
                    }
                }
                else
                {
                    SetCostSlotToNull();
                }
            }
        }
        else
        {
            SetCostSlotToNull();
        }
    }
    public void BtnCostSlot(EqptSlot slot)
    {
        SetCostItem(null);
    }
    public void BtnInherit()
    {
        if (inheritSlot.item == null)
        {
            UITipManager.instance.ShowNormal("Tip_InheritEquipNull");
            return;
        }
        if (costSlot.item == null)
        {
            UITipManager.instance.ShowNormal("Tip_CostEquipNull");
            return;
        }
        // The gold check uses the cost item's inheritCost. On a shortfall, EqptCtrl's
        // BtnClosePanel is passed to the tip as its callback.
        if (!DataTools.HasMoney(GlobalDef.MoneyType.MONEY_GOLD, costSlot.item.inheritCost))
        {
            UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD,
                EqptCtrl.instance.BtnClosePanel);
            return;
        }
        //装备传承 消费的装备 经验值比就被传承的装备经验值要多
        if (EquipmentItem.IsOutOfLevel(inheritSlot.item, costSlot.item.inheritExp))
        {
            // EventInherit is passed as the confirm callback, so the change is applied only after
            // the player agrees.
            UITipManager.instance.ShowAreYouSure(null, "Tip_EquipLimit",
                EventInherit, null);
        }
        else
        {
            EventInherit();
        }

    }
    void EventInherit()
    {
        PlayEff01();
        // The cost is read before InheritEquip, since the cost item may change after it is
        // consumed.
        int tmpcost = -costSlot.item.inheritCost;
        inheritSlot.item.InheritEquip(costSlot.item);
        // The same two seconds drive both experience effects and the EnableInput delay, so
        // SetUIParclose is reset when the effects end.
        float time = 2f;
        EqptCtrl.instance.selectSlot.EffectAddExp(time);
        // costSelectSlot must still be set here; SetCostSlotToNull clears it further down.
        costSelectSlot.EffectSubExp(time);
        Invoke("EnableInput", time);

        // tmpcost is negative, so AddMoney lowers the gold. For example, an inheritCost of 500
        // gives AddMoney(-500) and a purchase log of "500".
        DataTools.AddMoney(GlobalDef.MoneyType.MONEY_GOLD, tmpcost,UDStatistics.DataKey.GoldByOther);
        int tmpUsed = 1;
        //数据分析   购买 word -装备传承
        AndroidScript.instance.onPurchase("装备传承", tmpUsed.ToString(), (-tmpcost).ToString());//购买
        // The changed items and the hero are saved before the UI is reset.
        BagManager.instance.saveByType(1);
        HeroManager.instance.saveMainHero();
        // This also clears costSelectSlot, which is why EffectSubExp had to be called above first.
        SetCostSlotToNull();
        // The hero's properties are refreshed after the inherited experience is applied.
        HeroManager.instance.getMainHero().refreshProperty();
        
        JsonObject tmp = new JsonObject();
        tmp.Add("status", 0);
        AndroidScript.instance.LogEvent("inherit", tmp.ToString());


        //装备传承红点隐藏
        EqptCtrl.instance.SetUIParclose(true);
        // The equipment state and both red points are recomputed for the current equipment type
        // after the change.
        HeroManager.instance.getMainHero().equipmentList.RefreshHeroEquipmentStateByType(EqptCtrl.instance.GetCurEquipType());
        EqptCtrl.instance.RefreshUpgradeRedPoint();
        EqptCtrl.instance.RefreshInheritRedPoint();
    }
    void EnableInput()
    {
        EqptCtrl.instance.SetUIParclose(false);
    }
    /// <summary>
    /// Returns the cost side to its empty state: no cost item and no preview, label "0", inherit
    /// button off, and the not-selected panel shown.
    /// </summary>
    void SetCostSlotToNull()
    {
        costSlot.Refresh(null);
        addSlot.Refresh(null);
        costSelectSlot = null;
        SafeGameObject.SetActiveSafe(pnlDontSelect, true);
        SafeGameObject.SetActiveSafe(pnlSelected, false);
        EqptCtrl.instance.SetSelectBox(null);
        if (labCost)
        {
            labCost.text = "0";
        }
        if (btnInherit)
        {
            btnInherit.SetObject(false);
        }
    }

    /// <summary>
    /// Each PlayEff method turns its tween object on before playing it, and OnDisable turns all
    /// three off again.
    /// </summary>
    public void PlayEff01()
    {
        if (eff01)
        {
            SafeGameObject.SetActiveSafe(eff01.gameObject, true);
            eff01.Play(true);
        }
    }
    public void PlayEff02()
    {
        if (eff02)
        {
            SafeGameObject.SetActiveSafe(eff02.gameObject, true);
            eff02.Play(true);
        }
    }
    public void PlayEff03()
    {
        if (eff03)
        {
            SafeGameObject.SetActiveSafe(eff03.gameObject, true);
            eff03.Play(true);
        }
    }
}
