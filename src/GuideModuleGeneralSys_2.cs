/*
 * Guides the player through deploying the highest-star general and then levelling up general 0
 * with up to five material generals. Step 0 opens the general system and waits for HeroManager's
 * list callback. Step 1 picks the max-star general, step 2 sets it to fight, step 3 picks general
 * 0 and step 4 opens level-up. Steps 5 to 9 each pick one material, step 10 confirms and step 11
 * closes. Materials come from getGeneralTransForm, which reads slots upward from startIdx and
 * leaves startIdx past the chosen slot, so each step continues where the last one stopped.
 */
using UnityEngine;

public class GuideModuleGeneralSys_2 : GuiModuleBase
{
    public GuideEventCopyTransform copyTrans;
    /// <summary>
    /// Next general slot considered for a material pick. Step 5 resets it to 1, and each
    /// getGeneralTransForm call moves it forward.
    /// </summary>
    private int startIdx = 1;

    public GuideModuleGeneralSys_2()
    {
    }

    public override void onEnter(int module)
    {
        base.onEnter(module);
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
        // Steps 1 and 3 to 9 are driven by copyTrans, including the level-up button at step 4.
        // Steps 2 and 10 hide the collider and save completion before forwarding to curEvent.
        // Steps above 12 have no case, so their clicks do nothing.
        switch (curStep)
        {
            case 0:
                manager.hideTip();
                if (curEvent != null)
                {
                    curEvent.onClick();
                }
                break;
            case 2:
            case 10:
                manager.hideCollider();
                MonoInstancePool.getInstance<GuideLocalData>().setCurFinish();
                if (curEvent != null)
                {
                    curEvent.onClick();
                }
                break;
            case 11:
            case 12:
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
            case 8:
            case 9:
                if (copyTrans != null)
                {
                    copyTrans.onClick();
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

        if (curEvent == null)
        {
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(this.waitMoment);
            // autoNext starts true here; step 0 then sets it false on curEvent, and step 1 sets it
            // true again.
            curEvent.autoNext = true;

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
            HeroManager.instance.finishCreateList = new EventDelegate.Callback(showClickGeneralHead);
            manager.showBlackBack();
            curEvent.copyNewObj();
        }
        else if (curStep == 1)
        {
            MainMenuManager.instance.hideAllNewMsg();
            waitTime = 0.3f;
            // The first pick is the max-star general rather than a fixed slot index.
            copyTrans.trans = UIGeneralManager.Instance().GetMaxStarGeneral();
            copyTrans.onEnter();
            manager.setArrowPos(0);
            copyTrans.autoNext = true;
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
            copyTrans.trans = UIGeneralManager.Instance().GetGeneralTransform(0);
            copyTrans.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 4)
        {
            // The level-up button is driven through copyTrans, so clicks at step 4 go to
            // copyTrans, as onClick routes them.
            copyTrans.trans = UIGeneralManager.Instance().GuideLevelUpBtn;
            copyTrans.onEnter();
            manager.setArrowPos(3);
        }
        else if (curStep == 5)
        {
            // Resets the material cursor so that step 5 always starts its search at slot 1.
            startIdx = 1;
            Transform t = getGeneralTransForm();
            // getGeneralTransForm has already moved startIdx past the returned slot, so
            // IsExpOverFlow is asked about the following index. Example: with slots 1 and 2 at
            // three stars or fewer, step 5 returns slot 1, startIdx becomes 2, and
            // IsExpOverFlow(2) is checked.
            if (UIGeneralManager.Instance().IsExpOverFlow(startIdx))
            {
                // When the check is true, the step is marked finished and skipped without
                // highlighting the picked general.
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.trans = t;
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
            // Steps 6 to 9 repeat step 5 without resetting startIdx, so each one picks after the
            // previous pick.
            Transform trans = getGeneralTransForm();
            if (UIGeneralManager.Instance().IsExpOverFlow(startIdx))
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.trans = trans;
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
            Transform trans = getGeneralTransForm();
            if (UIGeneralManager.Instance().IsExpOverFlow(startIdx))
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.trans = trans;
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
            Transform trans = getGeneralTransForm();
            if (UIGeneralManager.Instance().IsExpOverFlow(startIdx))
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.trans = trans;
            if (copyTrans.trans == null)
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 9)
        {

            Transform trans = getGeneralTransForm();
            if (UIGeneralManager.Instance().IsExpOverFlow(startIdx))
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.trans = trans;
            if (copyTrans.trans == null)
            {
                finished[curStep] = true;
                next();
                return;
            }
            copyTrans.onEnter();
            manager.setArrowPos(0);
        }
        else if (curStep == 10)
        {
            curEvent.trans = UIGeneralManager.Instance().GuideConfimLevelUpBtn;
            curEvent.onEnter();
            manager.setArrowPos(3);
            // Confirm turns autoNext off; step 11 turns it back on for the close button.
            curEvent.autoNext = false;
        }
        else if (curStep == 11)
        {
            curEvent.trans = UIGeneralManager.Instance().GuideCloseBtn;
            curEvent.onEnter();
            manager.setArrowPos(1);
            curEvent.autoNext = true;
        }
        else
        {
            // Steps 12 to 15 exit.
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

    /// <summary>
    /// Returns the head at startIdx, or the head in the next slot when that general's star level is
    /// above 3. Either way, startIdx ends one past the returned slot. Example: with startIdx 1,
    /// slot 1 at 4 stars and slot 2 at 2 stars, it returns slot 2 and leaves startIdx at 3. The
    /// loop body returns on its first pass, so at most one slot is skipped per call.
    /// </summary>
    public Transform getGeneralTransForm()
    {
        Transform returnTrans = UIGeneralManager.Instance().GetGeneralTransform(startIdx);
        if (returnTrans == null)
        {
            return null;
        }
        while (true)
        {
            // Star level is read from the UIHeroHead under the slot's transform; a slot without
            // one ends the search with null and leaves startIdx unchanged.
            UIHeroHead uih = returnTrans.GetComponentInChildren<UIHeroHead>();
            if (uih == null)
            {
                return null;
            }
            if ((int)uih.m_data.starLevel > 3)
            {
                startIdx++;
                returnTrans = UIGeneralManager.Instance().GetGeneralTransform(startIdx);
                if (returnTrans == null)
                {
                    return null;
                }
            }
            startIdx++;
            return returnTrans;   
        }
    }
}
