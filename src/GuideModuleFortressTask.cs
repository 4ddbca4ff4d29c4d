/*
 * Guides the player to the YuanZheng entry on the main menu and through the fortress task screen:
 * quick select, begin, a centred finish tip, then close. continueStep resumes at the first
 * unfinished step, retargets one shared click event at controls found on UIFortressTask, and exits
 * from step 5 on. Step 0 turns autoNext off on that event and step 1 turns it back on. Step 3 has
 * no click target; onUpdate advances it on the first press, guarded by the first flag. A click at
 * step 2 marks the guide finished in local data.
 */
using UnityEngine;

public class GuideModuleFortressTask : GuiModuleBase
{
    /// <summary>
    /// Latches after the first press at step 3, so onUpdate advances that step only once per module
    /// instance.
    /// </summary>
    bool first = false;

    public GuideModuleFortressTask()
    {
    }

    public override void onEnter(int module)
    {
        base.onEnter(module);
        GuideModuleData.instance().getData(moduleID);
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
        // Input.anyKeyDown also reports mouse buttons, so any press moves past the step 3 tip.
        if (Input.anyKeyDown && curStep == 3 && !first)
        {
            first = true;
            next();
            return;
        }
    }

    public override void onClick()
    {
        if (curEvent != null)
        {
            curEvent.onClick();
        }

        // Completion is saved at the begin click, before the finish tip and close steps.
        if (curStep == 2)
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

        if (curEvent == null)
        {
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(this.waitMoment);
        }

        if (curStep == 0)
        {
            MainMenuManager mmm = (MainMenuManager)Object.FindObjectOfType(typeof(MainMenuManager));
            curEvent.trans = mmm.YuanZheng.transform;
            // Step 0 keeps autoNext off on the shared event; step 1 sets it back to true.
            curEvent.autoNext = false;
            mmm.setNewMsg(17, true);
            curEvent.onEnter();
            manager.setArrowPos(3);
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
            curEvent.autoNext = true;
            MainMenuManager.instance.hideAllNewMsg();
            // Restores the overlay on the YuanZheng button, which curEvent.trans still references
            // from step 0.
            Transform black = curEvent.trans.FindChild("Back_black");
            if (black != null)
            {
                SafeGameObject.SetActiveSafe(black.gameObject, true);
            }
            
            // UIFortressTask is found by scene search in each of steps 1, 2 and 4 rather than
            // cached.
            UIFortressTask uift = (UIFortressTask)Object.FindObjectOfType(typeof(UIFortressTask));
            curEvent.trans = uift.GuideQuickSelect;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep == 2)
        {
            UIFortressTask uift = (UIFortressTask)Object.FindObjectOfType(typeof(UIFortressTask));
            curEvent.trans = uift.GuideBegin;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if(curStep == 3)
        {
            // Step 3 centres the finish text, moves the effect to the origin and hides it, and
            // leaves the event without a new target.
            string tipContent = TextDataManager.GetText("GUIDE_TIP_FORTRESS_FINISH");
            manager.setContent(tipContent);
            manager.tipContent.transform.localPosition = Vector3.zero;
            manager.setEffectFxPos(Vector3.zero);
            manager.hideEffectFx();
        }
        else if (curStep == 4)
        {
            UIFortressTask uift = (UIFortressTask)Object.FindObjectOfType(typeof(UIFortressTask));
            curEvent.trans = uift.GuideClose;
            curEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep >= 5)
        {
            onExit();
        }
    }
}
