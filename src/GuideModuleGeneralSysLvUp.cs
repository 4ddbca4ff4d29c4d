/*
 * Guides the player through levelling up a general: open the general system, pick general 0, press
 * level-up, select generals 1 to 5 as material, confirm, and close. Two events share waitMoment as
 * their finish callback: a GuideEventClickTransform for buttons and a GuideEventCopyTransform for
 * general heads. onClick sends each step's click to whichever of the two that step set up. A
 * material step skips itself when its slot has no general or when IsExpOverFlow returns true, so
 * the sequence can be shorter. Any step past 9 exits.
 */
using UnityEngine;

public class GuideModuleGeneralSysLvUp : GuiModuleBase
{
    /// <summary>
    /// Click handler for general heads in steps 1 and 3 to 7; it is created together with curEvent
    /// on the first continueStep call.
    /// </summary>
    public GuideEventCopyTransform copyTrans;

    public GuideModuleGeneralSysLvUp()
    {
    }

    public override void onEnter(int module)
    {
        base.onEnter(module);
        // Sixteen slots are allocated, but only steps 0 to 9 have content.
        maxStep = 15;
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
        // Steps 1 and 3 to 7 point copyTrans at a general head, so their clicks go to copyTrans.
        // Every other step forwards to curEvent, and step 0 also hides the tip.
        switch (curStep)
        {
            case 0:
                manager.hideTip();
                if (curEvent != null)
                {
                    curEvent.onClick();
                }
                break;
            case 8:
            case 9:
                if (curEvent != null)
                {
                    curEvent.onClick();
                }
                break;
            case 2: //confimLvUpBtn
                if (curEvent != null)
                {
                    curEvent.onClick();
                }
                break;
            case 1:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                if (copyTrans != null)
                {
                    copyTrans.onClick();
                }
                break;
            default:
                if (curEvent != null)
                {
                    curEvent.onClick();
                }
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

        // Both events are created on the first call only and persist across steps.
        if (curEvent == null)
        {
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(this.waitMoment);

            copyTrans = new GuideEventCopyTransform();
            copyTrans.manager = manager;
            copyTrans.finish = new GuideEventBase.Finished(this.waitMoment);
            copyTrans.autoNext = true;
        }

        if (curStep == 0)
        {
            MainMenuManager mmm = (MainMenuManager)Object.FindObjectOfType(typeof(MainMenuManager));
            curEvent.trans = mmm.generalSys.transform;
            MainMenuManager.instance.setNewMsg(14, true);
            curEvent.onEnter();
            waitTime = 0.5f;
            manager.setArrowPos(3);
            curEvent.autoNext = false;
            // Step 0 advances through showClickGeneralHead when HeroManager finishes building the
            // general list.
            HeroManager.instance.finishCreateList = new EventDelegate.Callback(showClickGeneralHead);
            manager.showBlackBack();
            curEvent.copyNewObj();
        }
        else if (curStep == 1)
        {
            copyTrans.trans = UIGeneralManager.Instance().GetGeneralTransform(0);
            copyTrans.onEnter();
            manager.setArrowPos(0);
            // Restores autoNext on curEvent, which step 0 turned off, before step 2 reuses it.
            curEvent.autoNext = true;
            copyTrans.autoNext = true;

        }
        else if (curStep == 2)
        {
            curEvent.trans = UIGeneralManager.Instance().GuideLevelUpBtn;
            curEvent.onEnter();
            manager.setArrowPos(3);

        }
        else if (curStep == 3)
        {
            copyTrans.trans = UIGeneralManager.Instance().GetGeneralTransform(1);
            // An empty slot 1 calls next without setting finished[3], whereas steps 4 to 7 set
            // their flag before calling next.
            if (copyTrans.trans == null)
            {
                next();
                return;
            }
            copyTrans.onEnter();
            manager.setArrowPos(0);

        }
        else if (curStep == 4)
        {
            // Example: if IsExpOverFlow(2) is true, step 4 is marked finished and next runs, so
            // slot 2 is never highlighted and the guide moves on to step 5 and slot 3. Steps 4 to
            // 7 check slots 2 to 5 in the same way.
            if (UIGeneralManager.Instance().IsExpOverFlow(2))
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.trans = UIGeneralManager.Instance().GetGeneralTransform(2);
            if (copyTrans.trans == null)
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 5)
        {
            if (UIGeneralManager.Instance().IsExpOverFlow(3))
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.trans = UIGeneralManager.Instance().GetGeneralTransform(3);
            if (copyTrans.trans == null)
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 6)
        {
            if (UIGeneralManager.Instance().IsExpOverFlow(4))
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.trans = UIGeneralManager.Instance().GetGeneralTransform(4);
            if (copyTrans.trans == null)
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 7)
        {
            if (UIGeneralManager.Instance().IsExpOverFlow(5))
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.trans = UIGeneralManager.Instance().GetGeneralTransform(5);
            if (copyTrans.trans == null)
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 8)
        {
            curEvent.trans = UIGeneralManager.Instance().GuideConfimLevelUpBtn;
            curEvent.onEnter();
            manager.setArrowPos(3);
            // The confirm step turns autoNext off and hides the collider; step 9 turns autoNext
            // back on for the close button.
            curEvent.autoNext = false;
            manager.hideCollider();
        }
        else if (curStep == 9)
        {
            curEvent.trans = UIGeneralManager.Instance().GuideCloseBtn;
            curEvent.onEnter();
            manager.setArrowPos(1);
            curEvent.autoNext = true;
        }
        else
        {
            onExit();
        }
    }

    /// <summary>
    /// Registered as HeroManager.finishCreateList in step 0; it advances the guide once the general
    /// list exists.
    /// </summary>
    public void showClickGeneralHead()
    {
        next();
    }
}
