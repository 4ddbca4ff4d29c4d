/*
 * Guides the player from the main menu's general system button to the first general, then the
 * set-fight button, then the close button. Unlike the fixed-size guides, maxStep comes from
 * GuideModuleData after this module's data is loaded. Step 0 does not advance on its own click:
 * HeroManager's finishCreateList callback calls next once the general list is built. A click at
 * step 2 saves completion, and any step past 3 exits.
 */
using UnityEngine;

public class GuideModuleGeneralSys : GuiModuleBase
{
    public GuideModuleGeneralSys()
    {
    }

    public override void onEnter(int module)
    {
        base.onEnter(module);
        GuideModuleData.instance().getData(moduleID);
        maxStep = GuideModuleData.instance().maxStep;
        // maxStep + 1 slots, because continueStep scans indices 0 to maxStep inclusive.
        finished = new bool[maxStep + 1];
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

        switch (curStep)
        {
            case 0:
                manager.hideTip();
                break;
            case 2:
                // A click on the set-fight button at step 2 records the guide as finished before
                // the close step.
                MonoInstancePool.getInstance<GuideLocalData>().setCurFinish();
                break;
        }
    }

    public override void continueStep()
    {
        for (int i = 0; i <= maxStep; i++)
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

        if (curEvent == null)
        {
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(this.waitMoment);
        }

        if (curStep == 0)
        {
            MainMenuManager mmm = (MainMenuManager)Object.FindObjectOfType(typeof(MainMenuManager));
            curEvent.trans = mmm.generalSys.transform;
            MainMenuManager.instance.setNewMsg(14, true);
            curEvent.onEnter();
            // waitTime is set for each step: 0.5 for step 0 and 0.3 from step 1.
            waitTime = 0.5f;
            manager.setArrowPos(3);
            // autoNext is off here, and showClickGeneralHead is registered to call next when
            // HeroManager finishes creating the general list.
            curEvent.autoNext = false;
            HeroManager.instance.finishCreateList = new EventDelegate.Callback(showClickGeneralHead);
            manager.showBlackBack();
            curEvent.copyNewObj();
        }
        else if (curStep == 1)
		{
            MainMenuManager.instance.hideAllNewMsg();
            waitTime = 0.3f;
            curEvent.trans = UIGeneralManager.Instance().GetGeneralTransform(0);
            curEvent.onEnter();
            manager.setArrowPos(0);
            // Turns autoNext back on for steps 1 to 3 after step 0 switched it off.
            curEvent.autoNext = true;

        }
        else if (curStep == 2)
        {
            curEvent.trans = UIGeneralManager.Instance().GuideSetFight;
            curEvent.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 3)
        {
            curEvent.trans = UIGeneralManager.Instance().GuideCloseBtn;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else
        {
            // Any step beyond 3 exits.
            onExit();
        }
    }

    /// <summary>
    /// Registered as HeroManager.finishCreateList in step 0; it advances the guide once the general
    /// list has been built.
    /// </summary>
    public void showClickGeneralHead()
    {
        next();
    }
}
