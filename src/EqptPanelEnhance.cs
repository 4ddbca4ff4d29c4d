/*
 * Runs the equipment enhance panel, where materials are turned into experience on the selected
 * item for a gold cost. The material picker reports its choice through RefreshSelectMTLSlot, which
 * sets the cost and experience, and the setters of curCost and curExp push those values to the
 * labels, the enhance button and the experience preview sliders. BtnEnhanceEvent checks the
 * request and then calls EventEnhance. EventEnhance applies the change, removes the used
 * materials, flies their icons to the slot, blocks input for two seconds and saves. A separate
 * auto-enhance panel is opened and closed from here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJson;
using CodeStage.AntiCheat.ObscuredTypes;

public class EqptPanelEnhance : EqptPanel
{
    [SerializeField] EqptSlot slotFormMain;
    [SerializeField] EqptSlot slotFormCurPanel;
    [SerializeField] EqptSlot slotAfterEnhance;
    [SerializeField] bool isEffectAfterEnhance;
    [SerializeField] GameObject goNotFull;
    [SerializeField] GameObject goFull;
    [SerializeField] UILabel labMonery;
    [SerializeField] UILabel labGainExp;
    [SerializeField] UILabel labHitEnhance;
    [SerializeField] UIPlayTween twnHitEnhance;
    [SerializeField] EqptSelectMatPanel pnlSelectMat;

    [SerializeField] Ef_Particle prbEfEqptEnhance;
    Ef_Particle mEffEnhance;

    [SerializeField] UISlider sldCurrentExp;
    [SerializeField] UISlider sldUpgradeFromExp;
    [SerializeField] UILabel labUpgradeFromExp;

    [SerializeField]
    List<TweenTransform> twnsEffFly = new List<TweenTransform>();
    private ObscuredInt mCost = -1;
    private ObscuredInt selfExp = 0;
    private ObscuredInt activityExp = 0;
    bool hasMat = false;
    private ObscuredInt mExp = -1;

    [SerializeField] EqptAutoEnhancePanel pnlAutoEnhance;
    [SerializeField] bool isSetAutoEnhance;
    [SerializeField] UIWidgetColorCtrl btnAutoEnhance;
    [SerializeField] ToggleCtrl btnEnhance;
    List<EquipMatItem> selectedMats { get { return pnlSelectMat.selectedMats; } }

    /// <summary>
    /// Creates the particle effect under slotFormCurPanel on first use, and only while a slot is
    /// selected. On every read it also re-parents the effect and resets its position and scale, so
    /// it stays centred on the slot.
    /// </summary>
    Ef_Particle effEquipEnhance
    {
        get
        {
            if (EqptCtrl.instance.selectSlot)
            {
                if (mEffEnhance == null && prbEfEqptEnhance != null)
                {
                    mEffEnhance = KMTools.AddChild<Ef_Particle>(slotFormCurPanel.gameObject, prbEfEqptEnhance);
                }
                if (mEffEnhance)
                {
                    mEffEnhance.transform.parent = slotFormCurPanel.transform;
                    mEffEnhance.transform.localPosition = Vector3.zero;
                    mEffEnhance.transform.localScale = Vector3.one;
                }
            }
            return mEffEnhance;
        }
    }
    /// <summary>
    /// The setter does nothing when the value is unchanged. mCost starts at -1, so the first
    /// assignment of 0 in Start still updates the label and the button.
    /// </summary>
    ObscuredInt curCost
    {
        get
        {
            return mCost;
        }
        set
        {
            if (mCost != value)
            {
                mCost = value;
                if (labMonery)
                {
                    labMonery.text = mCost.ToString();
                }
                if (btnEnhance)
                {
                    // A cost of 0 passes false to the enhance button's SetObject, and any other
                    // cost passes true.
                    if (mCost == 0)
                    {
                        btnEnhance.SetObject(false);
                    }
                    else
                    {
                        btnEnhance.SetObject(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows the gained experience and previews the item as it would be after gaining it. The
    /// setter runs only when the value changes, which is why callers assign -1 and then the real
    /// value to force a redraw.
    /// </summary>
    ObscuredInt curExp
    {
        get
        {

            return mExp;
        }
        set
        {
            if (mExp != value)
            {
                mExp = value;
                // An experience of zero or less clears both bonus parts, so the gain label ends up
                // empty.
                if (mExp <= 0)
                {
                    selfExp = 0;
                    activityExp = 0;
                }
                if (labGainExp)
                {
                    labGainExp.text = string.Empty;
                    // Reads selfExp and activityExp, so these must be set before curExp is
                    // assigned.
                    if (selfExp > 0)
                    {
                        string content = TextDataManager.GetText("UI_TEXT_EQUIP_ENHANCE_EXP", null);
                        labGainExp.text = string.Format(content, UITools.AddColorToText(Color.green, selfExp + string.Empty));
                    }
                    if (activityExp > 0)
                    {
                        labGainExp.text += "(+" + activityExp + ")";

                    }
                }
                bool needEffExp = mExp > 0;
                sldCurrentExp.foregroundWidget.enabled = true;
                SafeGameObject.SetActiveSafe(sldUpgradeFromExp.gameObject, needEffExp);
                labUpgradeFromExp.color = Color.white;
                EquipmentItem curEquip = EqptCtrl.instance.selectSlot.item;
                // The preview item is computed from the selected item plus mExp. Its fill is shown
                // on the second slider, while the current fill is hidden in the cases below.
                EquipmentItem afterEquip = EquipmentItem.GetAfterEnhance(curEquip, mExp);
                sldUpgradeFromExp.value = afterEquip.GetEXPPercent();
                // When the level goes up, the current-fill bar is hidden and the level label turns
                // green. When the level stays the same but the preview fill is lower, only the
                // current fill is hidden.
                if (afterEquip.showLevel > curEquip.showLevel)
                {
                    sldCurrentExp.foregroundWidget.enabled = false;
                    labUpgradeFromExp.color = Color.green;
                }
                else if (afterEquip.GetEXPPercent() < curEquip.GetEXPPercent())
                {
                    sldCurrentExp.foregroundWidget.enabled = false;
                }
                labUpgradeFromExp.text = string.Empty + afterEquip.showLevel;
            }
        }
    }
    void Start()
    {
        curCost = 0;
    }
    void OnEnable()
    {
        // The value is set to -1 first, so that setting it to 0 counts as a change and the preview
        // and labels are rebuilt on every enable.
        curExp = -1;
        curExp = 0;
        
        RefreshAutoEnhancePanel();
        labUpgradeFromExp.text = string.Empty + slotFormCurPanel.item.showLevel;
    }
    void OnDisable()
    {
        for (int i = 0; i < twnsEffFly.Count; i++)
        {
            SafeGameObject.SetActiveSafe(twnsEffFly[i].gameObject, false);
        }

        if (effEquipEnhance)
        {
            SafeGameObject.SetActiveSafe(effEquipEnhance.gameObject, false);
        }
    }
    public override void Refresh(EquipmentItem item)
    {
        slotFormMain.Refresh(item);
        slotFormCurPanel.Refresh(item);
        // A null item only resets the money label, and the full and not-full indicators keep their
        // previous state.
        if (item != null)
        {
            bool isFull = item.IsMaxLevel();
            SafeGameObject.SetActiveSafe(goNotFull, !isFull);
            SafeGameObject.SetActiveSafe(goFull, isFull);
        }
        else
        {
            labMonery.text = "0";
        }
    }
    public void BtnToAutoPanel()
    {
        if (slotFormMain.item != null)
        {
            // Items at max level, or at whatever IsHighLevel reports, cannot use auto-enhance.
            if (slotFormMain.item.IsMaxLevel() || slotFormMain.item.IsHighLevel())
            {
                UITipManager.instance.ShowNormal("Tip_LevelMax");
                return;
            }
        }
        Dictionary<int, BaseItem> matDic = BagManager.instance.getMaterialBag().GetDict();
        // The first pass asks whether any material is owned at all, and if none is, the player is
        // asked to buy some. The second pass asks whether at least one owned material is
        // affordable on its own, priced as a one-item selection.
        bool tmpHasAnyMat = false;
        foreach (BaseItem item in matDic.Values)
        {
            if (item.haveNum > 0)
            {
                tmpHasAnyMat = true;
                break;
            }
        }
        if (tmpHasAnyMat)
        {
            bool hasEnoughMaterial = false;
            foreach (BaseItem item in matDic.Values)
            {
                if (item.haveNum > 0 && DataTools.HasMoney(GlobalDef.MoneyType.MONEY_GOLD, EquipMatItem.GetCost(new EquipMatItem[] { item as EquipMatItem })))
                {
                    hasEnoughMaterial = true;
                    break;
                }
            }
            if (!hasEnoughMaterial)
            {

                NotMoney(GlobalDef.MoneyType.MONEY_GOLD);//代表装备升级材料不足
            }
            else
            {
                SafeGameObject.SetActiveSafe(pnlAutoEnhance.gameObject, true);
                
            }
        }
        else
        {
            UITipManager.instance.ShowAreYouSure(null, "Tip_HastEquipMat",
                ToMatShop, null, "Tip_Buy", "Tip_Cancel", 10, 10);
        }

    }
    void ToMatShop()
    {
        // Closes the equipment panels, hides every UI and opens the shop on its material tab.
        EqptCtrl.instance.BtnCloseSecondPanel();
        UIManager.instance.hideAll();
        UIManager.instance.show("ShopPanel2", true);
        ShopManager.instance.ChangeTab(ShopManager.ListType.Material);
    }
    public void BtnEnhanceEvent()
    {
        // The checks run in order: no item, no experience selected, max level, then not enough
        // gold. Each one shows a tip and stops.
        if (slotFormMain.item == null)
        {
            UITipManager.instance.ShowNormal("Tip_EnhanceEquipNull");
            return;
        }
        if (curExp == 0)
        {
            UITipManager.instance.ShowNormal("Tip_EquipMatNull");
            return;
        }
        if (slotFormMain.item.IsMaxLevel())
        {
            UITipManager.instance.ShowNormal("Tip_LevelMax");
            return;
        }
        if (!DataTools.HasMoney(GlobalDef.MoneyType.MONEY_GOLD, curCost))
        {
            NotMoney(GlobalDef.MoneyType.MONEY_GOLD);
            return;
        }
        // With no material selected, nothing happens. If the gain would go past the level limit,
        // the player must confirm before EventEnhance runs.
        if (hasMat)
        {

            if (EquipmentItem.IsOutOfLevel(slotFormMain.item, curExp))
            {
                UITipManager.instance.ShowAreYouSure(null, "Tip_EquipLimit",
                    EventEnhance, null);
            }
            else
            {
                EventEnhance();
            }
        }
    }
    void EventEnhance()
    {
        if (isEffectAfterEnhance && slotAfterEnhance)
        {//		在升级强化时 ,会有小道具图显示升级后的装备样子
            slotAfterEnhance.Refresh(slotFormCurPanel.item);
        }
        // MONEY_NONE is treated as success. Any other result is passed to NotMoney.
        GlobalDef.MoneyType moneyType = slotFormMain.item.EnhanceEquip(curCost, 0, curExp);
        if (moneyType == GlobalDef.MoneyType.MONEY_NONE)
        {
            // Removes one unit from the bag for each selected entry, so choosing the same material
            // twice removes two.
            for (int i = 0; i < selectedMats.Count; i++)
            {
                EquipMatItem mat = selectedMats[i];
                if (mat != null)
                {
                    BagManager.instance.getMaterialBag().addToNum((int)mat.templateID, -1);
                }
            }
            //数据分析
            AndroidScript.instance.onPurchase("装备升级", "1", curCost.ToString());//购买
            // Cost and experience are cleared before RefreshMat rebuilds the picker, so the
            // preview returns to the item's new state.
            hasMat = false;
            curCost = 0;
            curExp = 0;
            if (isEffectAfterEnhance)
            {
                slotFormCurPanel.EffectAddExp();
                if (slotAfterEnhance)
                {
                    slotAfterEnhance.EffectAddExp();
                }
            }
            List<Transform> tmps = pnlSelectMat.RemoveAllAndEffect();//外部放了一个 材料框 （一个展示框） 内部的材料会飞到展示框里
            // Each removed material gets a fly tween toward the slot. Only as many as twnsEffFly
            // holds are animated, and any extra ones are skipped in AddEffFlySelect.
            for (int i = 0; i < tmps.Count; i++)
            {
                AddEffFlySelect(tmps[i], slotFormCurPanel.transform, i);
            }
            RefreshMat();
            // Input stays blocked for two seconds while the effects play. EnableInput unblocks it.
            float time = 2f;
            Invoke("EnableInput", time);
            EqptCtrl.instance.SetUIParclose(true);
            // Saves bag types 1 and 2 and the main hero so the spent materials and the new
            // experience persist together.
            BagManager.instance.saveByType(1);
            BagManager.instance.saveByType(2);
            HeroManager.instance.saveMainHero();

            //装备升级 材料数量
            JsonObject logTmp = new JsonObject();
            logTmp.Add("number", tmps.Count);

            AndroidScript.instance.LogEvent("equip", logTmp.ToString());

            //数据分析      使用--装备升级的材料数量
            AndroidScript.instance.onUse("锻造石", tmps.Count.ToString());
            // The auto-enhance state is refreshed a moment later rather than at once.
            Invoke("RefreshAutoEnhancePanel", 0.2f);

        }
        else
        {
            NotMoney(moneyType);
        }
    }

    private void InvokeRefreshAutoEnhancePanel()
    {
        // Updates the hero's equipment state for the current type and both red-dot markers before
        // refreshing the auto-enhance panel.
        HeroManager.instance.getMainHero().equipmentList.RefreshHeroEquipmentStateByType(EqptCtrl.instance.GetCurEquipType());
        EqptCtrl.instance.RefreshUpgradeRedPoint();
        EqptCtrl.instance.RefreshInheritRedPoint();
        RefreshAutoEnhancePanel();
    }
    void EnableInput()
    {
        EqptCtrl.instance.SetUIParclose(false);
    }
    /// <summary>
    /// Cost and the two bonus parts are assigned before curExp, because the curExp setter reads
    /// them to build its label. An empty list clears everything.
    /// </summary>
    public void RefreshSelectMTLSlot(List<EquipMatItem> items)
    {
        if (items.Count > 0)
        {
            hasMat = true;
            EquipMatItem[] matRes = items.ToArray();
            curCost = EquipMatItem.GetCost(matRes);
            selfExp = EquipMatItem.GetExpBySelf(matRes);
            activityExp = EquipMatItem.GetExpByActivity(matRes);
            curExp = EquipMatItem.GetExp(matRes);
        }
        else
        {
            hasMat = false;
            curCost = 0;
            curExp = 0;
        }
    }
    void AddEffFlySelect(Transform from, Transform to, int index)
    {
        // An index past the tween pool, or an empty pool entry, is ignored. The tween is reset
        // between setting from and to, and is then shown and played.
        if (index < twnsEffFly.Count && twnsEffFly[index] != null)
        {
            twnsEffFly[index].from = from;
            twnsEffFly[index].ResetToBeginning();
            twnsEffFly[index].to = to;
            SafeGameObject.SetActiveSafe(twnsEffFly[index].gameObject, true);
            twnsEffFly[index].PlayForward();
        }
    }
    /// <summary>
    /// Called when a fly tween ends: it hides the icon that flew and plays the slot effect.
    /// </summary>
    public void EventFinishEffFly(Transform target)
    {
        if (target)
        {
            SafeGameObject.SetActiveSafe(target.gameObject, false);
        }
        EffectForSelectSlot();
    }
    public void EffectForSelectSlot()
    {
        if (effEquipEnhance)
        {
            effEquipEnhance.Play();
        }
    }
    /// <summary>
    /// The tip always names gold, whatever type was passed in, and its callback closes the
    /// equipment panel.
    /// </summary>
    void NotMoney(GlobalDef.MoneyType tp)
    {
        Debuger.Log("not money type is : "+tp);
        UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD,
            EqptCtrl.instance.BtnClosePanel);
    }
    public void RefreshAutoEnhancePanel()
    {
        pnlAutoEnhance.Refresh();
        if (isSetAutoEnhance)
        {
            // Colours the auto-enhance button according to whether the auto panel reports that
            // enhancing is possible.
            btnAutoEnhance.SetColor(!pnlAutoEnhance.IsCanEnhance());
        }
    }
    public void ResetMat()
    {
        pnlSelectMat.Reset();
    }
    public void RefreshMat()
    {
        ResetMat();
        pnlSelectMat.Init();
    }

    public void BtnCloseAutoEnhancePanel()
    {
        // Re-applies the same experience through -1 so the setter runs again and redraws the
        // preview after the auto panel closes.
        int tmpexp = curExp;//强化之前的经验值
        curExp = -1;
        curExp = tmpexp;
        
        SafeGameObject.SetActiveSafe(pnlAutoEnhance.gameObject, false);
    }
}
