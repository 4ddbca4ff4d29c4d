/*
 * Walks the player through entering a dungeon from the main menu, as a numbered sequence of steps
 * on the base guide module. onEnter sizes the finished array and calls continueStep. continueStep
 * picks the first unfinished step and points the guide manager's arrow, effect or collider at that
 * step's target. onClick either forwards to the shared click event or, on step 1, opens the
 * dungeon and advances with next. showDialog hides the dungeon info panel and starts a dialog
 * whose completion callback, endShowDialog, stores the level data and switches scenes.
 */
using UnityEngine;

public class GuideModuleEnterDungen : GuiModuleBase
{
    /// <summary>
    /// Dungeon that every step targets. Values above 360003 make step 0 hide the collider instead
    /// of pointing at the PVE button.
    /// </summary>
    public int dungeonID = 360001;   //360001

    /// <summary>
    /// Last on-screen dungeon position that was applied. onUpdate compares against it, so the
    /// effect and arrow are moved only when the position changes.
    /// </summary>
    Vector3 oldPos = Vector3.zero;
    /// <summary>
    /// Click event created in step 0 and reused in step 2 with a new target. onClick checks it for
    /// null because it exists only after step 0 has run.
    /// </summary>
    GuideEventClickTransform btnEvent;

    public GuideModuleEnterDungen()
    {
    }

    public override void onEnter(int module)
    {
        base.onEnter(module);
        GuideModuleData.instance().getData(moduleID);
        // Five steps, so finished covers indices 0 to 4.
        maxStep = 5;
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

        switch (curStep)
        {
            case 1:
                // Step 1 follows a dungeon icon whose UI-camera position can change, so the
                // position is read again every frame.
                Vector3 pos = DungeonDataManager.instance.GetDungeonWorldPosInUICamera(dungeonID);

                if (oldPos != pos)
                {
                    oldPos = pos;
                    manager.setEffectFxWorldPos(pos);
                    manager.setArrowPos(1);
                }

                break;
            default:
                break;
        }
    }

    public override void onClick()
    {
        UICameraEventListener cel = Object.FindObjectOfType(typeof(UICameraEventListener)) as UICameraEventListener;
        if (cel)
        {
            cel.PlaySound();
        }
        switch (curStep)
        {
            case 1:
                // Step 1 has no click event of its own; the click itself opens the dungeon and
                // advances the guide.
                DungeonDataManager.instance.OnClickDungeon(dungeonID);
                next();
                break;
            case 0:
            case 2:
            case 3:
                if (btnEvent != null)
                {
                    btnEvent.onClick();
                }
                
                int curGuideModule = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
                // When the current guide module is 19, a click in step 0, 2 or 3 marks it finished
                // in local guide data.
                if (curGuideModule == 19)
                {
                    MonoInstancePool.getInstance<GuideLocalData>().setFinish(curGuideModule);
                }
                break;
        }
    }

    public override void continueStep()
    {
        // Resumes at the lowest-indexed step that is not yet marked finished.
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

        if (curStep == 0)
        {
            btnEvent = new GuideEventClickTransform();
            curEvent = btnEvent;
            btnEvent.manager = manager;
            btnEvent.finish = new GuideEventBase.Finished(this.next);
            // Step 0 is marked finished as soon as it is set up, so a later continueStep skips it.
            finished[0] = true;

            // For dungeon IDs above 360003 the PVE button is not highlighted: the collider is
            // hidden and the event gets no target.
            if (dungeonID > 360003)
            {
                manager.hideCollider();
            }
            else
            {
                btnEvent.trans = MainMenuManager.instance.FightPVE.transform;
                btnEvent.onEnter();
                manager.setArrowPos(3);
            }
        }
        else if (curStep == 1)
        {
            Vector3 pos = DungeonDataManager.instance.GetDungeonWorldPosInUICamera(dungeonID);
            manager.setEffectFxWorldPos(pos);
            manager.setArrowPos(1);

            manager.activeCollider();
        }
        else if (curStep == 2)
        {
			// Reuses the event object built in step 0 and only swaps its target to the fight
			// button of the dungeon info panel.
			btnEvent.trans = DungeonDataManager.instance.uiMng.m_uiDungeonInfo.GuideFightBtn.transform;
            btnEvent.onEnter();
            manager.setArrowPos(1);
        }
        else if (curStep == 3)
        {
            manager.hideTip();
        }
    }

    public void showDialog()
    {
        UIDungeonInfo ddps = (UIDungeonInfo)Object.FindObjectOfType(typeof(UIDungeonInfo));
        SafeGameObject.SetActiveSafe(ddps.gameObject, false);
        curEvent.reset();
        manager.hideTip();
        manager.hideCollider();
        // Dialog 810001 plays, and endShowDialog runs when it ends.
        DialogManager.instance.Init(810001, true, this.endShowDialog);
    }

    public void endShowDialog()
    {
        // Stores 1 for this dungeon in LevelData before SceneCtrl.ToGame changes scenes.
        LevelData.SetData(dungeonID, 1);
        SceneCtrl.ToGame();
    }
}
