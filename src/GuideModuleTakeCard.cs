/*
 * Walks the player through a first card draw in four steps, with a fallback that exits. Step 0
 * highlights the main-menu card entry behind a dark backdrop, and step 1 highlights the free-draw
 * button. Step 1 advances when the lottery result animation ends, not on the click itself. Step 2
 * records the module as finished. Step 3 points at the result close button and exits the module
 * when it is clicked.
 */
using UnityEngine;

#region 抽卡


public class GuideModuleTakeCard : GuiModuleBase
{


    public override void onEnter(int module)
    {
        base.onEnter(module);


        maxStep = 10;
        finished = new bool[maxStep];
        for (int i = 0; i < finished.Length; i++)
        {
            finished[i] = false;
        }

        MainMenuManager.instance.hideAllNewMsg();
        // Unlike the scene guide, the first step starts immediately.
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
        int i = 0;
        do
        {
            if (finished[i] == false)
            {
                curStep = i;
                break;
            }
            i++;

        } while (i <= maxStep);

        base.continueStep();

        int eventid = GuideModuleData.instance().getEventID(curStep);
        if (curStep == 0)
        {
            // Resets the lottery timestamp and re-flags the card window as new, so the entry that
            // the guide highlights is live.
            UserData.instance.ResetLotteryDataStamp();
            MainMenuManager.instance.setNewMsg((int)GlobalDef.UIState.UI_TAKE_CARD_WINDOW, true);
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(next);
            MainMenuManager mainMenu = (MainMenuManager)Object.FindObjectOfType(typeof(MainMenuManager));
            curEvent.trans = mainMenu.takeCard.transform;
            curEvent.onEnter();
            manager.setArrowPos(3);
            manager.showBlackBack();
            curEvent.copyNewObj();
        }
        else if (curStep == 1)
        {

            // Turns the step-0 target off and on again before moving the highlight to the
            // free-draw button.
            SafeGameObject.SetActiveSafe(curEvent.trans.gameObject, false);
            SafeGameObject.SetActiveSafe(curEvent.trans.gameObject, true);
            MainMenuManager.instance.hideAllNewMsg();

            UIGeneralLottery mgr = (UIGeneralLottery)Object.FindObjectOfType(typeof(UIGeneralLottery));
            // With autoNext off, the draw result's end-of-animation callback is what calls next.
            mgr.uiResult.onAnimShowEndCB = new EventDelegate.Callback(next);

            curEvent.trans = mgr.GuideFreeBtn.transform;
            curEvent.autoNext = false;
            curEvent.onEnter();
            manager.setArrowPos(3);
            manager.showBlackBack();
            curEvent.copyNewObj();
        }
        else if (curStep == 2)
        {
            UserData.instance.ResetLotteryDataStamp();
            int curModule = MonoInstancePool.getInstance<GuideLocalData>(true, null).curGuideModule;
            MonoInstancePool.getInstance<GuideLocalData>(true, null).setFinish(curModule);
        }
        else if (curStep == 3)
        {
            UIGeneralLottery mgr = (UIGeneralLottery)Object.FindObjectOfType(typeof(UIGeneralLottery));
            curEvent.trans = mgr.GuideResultClostBtn.transform;
            curEvent.finish = new GuideEventBase.Finished(onExit);
            curEvent.autoNext = true;
            curEvent.onEnter();
            manager.setArrowPos(2);

        }
        else
        {
            onExit();
        }
    }
}

#endregion
