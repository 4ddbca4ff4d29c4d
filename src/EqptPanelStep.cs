/*
 * Runs the step-up panel, where the selected equipment uses another item to raise its step level
 * for gold. SetStepEquipment stores the item, the list of items to consume and whether an equip or
 * select action is still needed. On the first Refresh after enabling, a pending action is handed
 * to EqptCtrl and drawing stops there. Otherwise the panel shows the current item, the next step
 * and the cost. BtnStep consumes the first listed item, plays an effect and, one second later,
 * returns to the step view when nothing more can be done.
 */
using UnityEngine;
using SimpleJson;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class EqptPanelStep : EqptPanel
{
    [SerializeField] EqptSlot slotCurItem;
    [SerializeField] EqptSlot slotNextStep;

    [SerializeField] UILabel labMoney;

    [SerializeField] GameObject goCollider;
    [SerializeField] GameObject goEffect;

    EquipmentItem nextItem;
    ObscuredInt money = 0;
    List<EquipmentItem> unStepItems;
    EquipmentItem stepItem;

    //退出panel时为true
    //装备现在为selected or equiped
    bool isEnter = true;

    bool needSelectEquip;
    bool needSwitchEquip;
    EqptSlot needEquipSlot;

    public override void Refresh(EquipmentItem equip)
    {
        // A pending select or equip is handled once per opening. isEnter is cleared so the next
        // Refresh draws the panel.
        if (isEnter)
        {
            if (needSwitchEquip || needSelectEquip)
            {
                isEnter = false;
                if (needSelectEquip)
                {
                    EqptCtrl.instance.SelectToEquiped();
                }
                else
                {
                    EqptCtrl.instance.PutOnEquip(needEquipSlot);
                }
                return;
            }
        }
        // The argument is replaced by the stored stepItem.
        equip = stepItem;
        if (slotCurItem)
        {
            slotCurItem.Refresh(equip);
        }
        // The next step is capped at 10. For example, step 9 previews 10, and step 10 also
        // previews 10.
        int tmpStepLevel = Mathf.Min((int)10, (int)equip.stepLevel + 1);
        LocalEquipData tmpLocalEquipData = new LocalEquipData((int)equip.templateID,
            (int)equip.enhanceLevel, (int)equip.exp, tmpStepLevel);
        nextItem = new EquipmentItem(tmpLocalEquipData);

        slotNextStep.Refresh(nextItem);
        if (slotNextStep)
        {
            slotNextStep.Refresh(nextItem);
        }



        money = stepItem.stepCost;
        if (labMoney)
        {

            labMoney.text = string.Empty + money;
        }
    }
    void OnDisable()
    {
        // Reset so the next opening checks again for a pending select or equip.
        isEnter = true;
    }
    public void SetStepEquipment(List<EquipmentItem> unStep, EquipmentItem item, bool needSelectEquip,
        bool needEquip, EqptSlot needEquipSlot)
    {
        unStepItems = unStep;
        stepItem = item;
        this.needSelectEquip = needSelectEquip;
        needSwitchEquip = needEquip;
        this.needEquipSlot = needEquipSlot;
    }
    public void BtnStep()
    {


        if (DataTools.HasMoney(GlobalDef.MoneyType.MONEY_GOLD, money))
        {
            // Consumes unStepItems[0], so the list must not be empty here. The item is removed
            // from the bag view and from the list only on success.
            if (stepItem.AddStepLevel(unStepItems[0]))//升级成功
            {
                EqptPnlBag bag = EqptCtrl.instance.pnlBag;
                bag.DeleteSlot(unStepItems[0]);
                unStepItems.RemoveAt(0);
                bag.UpdateGrid();
                bag.RefreshCount();
                UserData.instance.subMoney(GlobalDef.MoneyType.MONEY_GOLD, money);

                BagManager.instance.saveByType(1);
                HeroManager.instance.saveMainHero();

                AddEffect();
                Refresh(stepItem);

                DailyTaskDataManager.instance.DoDailyTask(5, 1);
            }
        }
        else
        {
            UITipManager.instance.ShowMoneyNotEnough("Tip_NoMoney", GlobalDef.MoneyType.MONEY_GOLD,
                EqptCtrl.instance.BtnClosePanel);
        }
    }
    public void AddEffect()
    {
        // Blocks input until EffectFinished runs one second later.
        EqptCtrl.instance.SetUIParclose(true);
        SafeGameObject.SetActiveSafe(goEffect, true);
        Invoke("EffectFinished", 1);
    }
    public void EffectFinished()
    {
        EqptCtrl.instance.SetUIParclose(false);
        // Returns to the step view when no items are left to consume or the item can no longer
        // step.
        if (unStepItems.Count == 0 || !stepItem.CanStep())
        {
            EqptCtrl.instance.BtnToStep();
        }
    }
}
