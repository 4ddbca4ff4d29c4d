/*
 * Runs a guided path through the equipment screen. The steps are: open equipment from the main
 * menu, then clothes, then bag slot 1, then weapon, then the ChuanCheng button, then bag slot 1
 * again, then start, then close ChuanCheng, then close the panel. A single
 * GuideEventClickTransform is created lazily in continueStep, retargeted at each step, and reports
 * completion to the base waitMoment. continueStep resumes from the first unfinished step and exits
 * at step 9 or later; onClick only forwards to the event.
 */
using UnityEngine;

public class GuideModuleEquipNewWeapon : GuiModuleBase
{
    public GuideModuleEquipNewWeapon()
    {
    }

    public override void onEnter(int module)
    {
        base.onEnter(module);
        GuideModuleData.instance().getData(moduleID);
        // Ten slots; step 9 exits.
        maxStep = 10;
        finished = new bool[maxStep];
        for (int i = 0; i < finished.Length; i++)
        {
            finished[i] = false;
        }
        MainMenuManager.instance.hideAllNewMsg();

        continueStep();
    }

    public override void onUpdate()
    {
        base.onUpdate();
    }

    public override void onClick()
    {
        if (curEvent != null)
        {
            curEvent.onClick();
        }
    }

    public override void continueStep()
    {
        for (int i = 0; i < maxStep; i++)
        {
            if (!finished[i])
            {
                curStep = i;
                break;
            }
        }
        //try partent method
        base.continueStep();

        int id = GuideModuleData.instance().getEventID(curStep);

        // Created on the first call only, so every step shares one event and its finish callback.
        if (curEvent == null)
        {
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(this.waitMoment);
        }

        if (curStep == 0)
        {
            MainMenuManager mmm = (MainMenuManager)Object.FindObjectOfType(typeof(MainMenuManager));
            curEvent.trans = mmm.equipment.transform;
            mmm.setNewMsg(8, true);
            curEvent.onEnter();
            manager.setArrowPos(1);
            // Hides the equipment button's Back_black overlay while the manager's black backdrop
            // is shown and copyNewObj is called for step 0.
            Transform black = curEvent.trans.FindChild("Back_black");
            if (black != null)
            {
                SafeGameObject.SetActiveSafe(black.gameObject, false);
            }
            manager.showBlackBack();
            curEvent.copyNewObj();
        }
        else if (curStep == 1)
        {
            MainMenuManager.instance.hideAllNewMsg();
            // curEvent.trans still references the main menu equipment button here, so this
            // restores the overlay hidden in step 0.
            Transform black = curEvent.trans.FindChild("Back_black");
            if (black != null)
            {
                SafeGameObject.SetActiveSafe(black.gameObject, true);
            }
            curEvent.trans = EqptCtrl.instance.GuideEquipClothesBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 2)
        {
            // Targets the entry at index 1 of the bag's current slots; step 5 targets the same
            // entry again.
            curEvent.trans = EqptCtrl.instance.pnlBag.curSlots[1].transform;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 3)
        {
            curEvent.trans = EqptCtrl.instance.GuideEquipWeaponBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 4)
        {
            curEvent.trans = EqptCtrl.instance.GuideChuanChengBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep == 5)
        {
            curEvent.trans = EqptCtrl.instance.pnlBag.curSlots[1].transform;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 6)
        {
            curEvent.trans = EqptCtrl.instance.GuideStartChuanChengBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep == 7)
        {
            curEvent.trans = EqptCtrl.instance.GuideCloseChuanChengBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep == 8)
        {
            curEvent.trans = EqptCtrl.instance.GuideClosePanelBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep >= 9)
        {
            onExit();
        }
    }
}
