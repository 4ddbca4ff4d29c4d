/*
 * Guides the player through levelling up the hero: the HeroProperty button from UICurrencyManager,
 * then HeroSysUIManager's level-up, eat-exp and close buttons, after which step 4 or any later
 * step exits. One GuideEventClickTransform is created on the first continueStep call and
 * retargeted at each step, reporting completion through waitMoment. onClick only forwards to it.
 * Step 0 sets the main menu's new-message flag 8 and shows the black backdrop before calling
 * copyNewObj.
 */
using UnityEngine;

public class GuideModuleHeroLvUp : GuiModuleBase
{

    public GuideModuleHeroLvUp()
    {
    }


    public override void onEnter(int module)
    {
        base.onEnter(module);
        GuideModuleData.instance().getData(moduleID);
        // Nine slots for four content steps; any step from 4 on exits.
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

        // Created once and shared by every step; only its target changes.
        if (curEvent == null)
        {
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(this.waitMoment);
        }

        if (curStep == 0)
        {
            MainMenuManager mmm = (MainMenuManager)Object.FindObjectOfType(typeof(MainMenuManager));
            // Step 0 targets a currency-bar button and, unlike the equipment guides, leaves any
            // Back_black overlay alone.
            curEvent.trans = UICurrencyManager.instance.HeroProperty.transform;
            mmm.setNewMsg(8, true);
            curEvent.onEnter();
            manager.setArrowPos(0);
            manager.showBlackBack();
            curEvent.copyNewObj();
        }
        else if (curStep == 1)
        {
            // Clears the main menu new-message marks, including the one set in step 0.
            MainMenuManager.instance.hideAllNewMsg();
            curEvent.trans = HeroSysUIManager.instance.GuideLvUpBtn;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 2)
        {
            curEvent.trans = HeroSysUIManager.instance.GuideEatExpBtn;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 3)
        {
            curEvent.trans = HeroSysUIManager.instance.GuideCloseBtn;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep >= 4)
        {
            onExit();
        }
    }
}
