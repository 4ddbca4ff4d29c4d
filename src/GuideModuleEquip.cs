/*
 * Guides the player through the equipment screen: open it from the main menu, press a fixed series
 * of EqptCtrl buttons, then leave. One GuideEventClickTransform is created on the first
 * continueStep call and retargeted at each step; its finish callback is the base waitMoment.
 * continueStep resumes at the first unfinished step and exits the module from step 7 on. A click
 * at step 4 also records the current guide as finished in GuideLocalData, before the closing steps
 * run.
 */
using UnityEngine;

public class GuideModuleEquip : GuiModuleBase
{
    public GuideModuleEquip()
    {
    }

    public override void onEnter(int module)
    {
        base.onEnter(module);
        GuideModuleData.instance().getData(moduleID);
        // Nine slots, but any step from 7 up goes straight to onExit.
        maxStep = 9;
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

        // Completion is saved as soon as the level-up click at step 4 arrives, ahead of the two
        // close steps.
        if (curStep == 4)
        {
            MonoInstancePool.getInstance<GuideLocalData>().setCurFinish();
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

        // Created once and kept across steps; later steps only swap its target transform.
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
            // For step 0 the button's own Back_black overlay is switched off, the manager shows
            // its black backdrop, and copyNewObj is called on the event. Step 1 turns the overlay
            // back on.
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
            // curEvent.trans still points at the main menu equipment button here, so the overlay
            // hidden in step 0 is restored before the event is retargeted.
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
            curEvent.trans = EqptCtrl.instance.GuideEquipLevelUpBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 3)
        {
            curEvent.trans = EqptCtrl.instance.GuideAutoPutBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 4)
        {
            curEvent.trans = EqptCtrl.instance.GuideLevelUpBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep == 5)
        {
            curEvent.trans = EqptCtrl.instance.GuideCloseBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 6)
        {
            curEvent.trans = EqptCtrl.instance.GuideClosePanelBtn.transform;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep >= 7)
        {
            onExit();
        }
    }
}
