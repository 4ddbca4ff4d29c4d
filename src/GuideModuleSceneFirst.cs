/*
 * Runs a twelve-step opening tutorial on top of GuiModuleBase, moving forward through dialog
 * callbacks, level-flow events and click or drag events. onEnter resets the step flags, sets music
 * volume only on one channel when coming from or in the menu, and sets up step 0 at once. onUpdate
 * does nothing until the scene has finished loading. After that it polls for steps 1, 3 and 6.
 * continueStep sets up time scale, tips, arrows and gameplay for each step, and the
 * GuideEventMouseMove built in step 2 is reused in step 7.
 */
using UnityEngine;
using System.Collections.Generic;
public class GuideModuleSceneFirst : GuiModuleBase
{
    /// <summary>
    /// Delay for steps 3 and 6: 0.2 seconds, counted in game time for step 3 and in real time for
    /// step 6, which sets it to 0.2 again.
    /// </summary>
    private float s_waitTime = 0.2f;

    private GuideEventMouseMove move;
    /// <summary>
    /// Shared by steps 3 and 6. startWait starts the count and s_waitTemp holds time elapsed toward
    /// s_waitTime.
    /// </summary>
    private float s_waitTemp = 0;
    private bool startWait = false;

    private float start_waitTime = 0;

    private float m_swaitTime = 0;
    private bool ok_start = false;
    public GuideModuleSceneFirst()
    {
    }

	public override void onEnter(int module){
        base.onEnter(module);
        // Loads the module's data before continueStep reads event IDs from it.
        GuideModuleData.instance().getData(moduleID);

        curStep = 0;
		maxStep = 12;
		finished = new bool [maxStep];
		
		for(int i = 0 ; i < finished.Length;i++){
			finished[i] = false;
		}

        // Volume is changed only when ChannelMgr reports IsCM and the previous or current scene is
        // named exactly "Menu"; otherwise existing volumes stay.
        if (ChannelMgr.GetInstance().IsCM())
        {
            if (string.Compare(MonoInstancePool.getInstance<UserData>().previousSceneName, "Menu") == 0 || string.Compare(Application.loadedLevelName, "Menu") == 0)
            {
                if (AndroidScript.instance.MusicEnabled())
                {
                    UserData.instance.setBackGroundMusicVolume(1);
                    UserData.instance.setMusicVolume(1);
                }
                else
                {
                    UserData.instance.setBackGroundMusicVolume(0);
                    UserData.instance.setMusicVolume(0);
                }
            }
        }

        // Unlike GuideModuleScene, step 0 is set up right away instead of after a delay.
        continueStep();
    }

	public override void onUpdate(){
        // All updating, including base.onUpdate, is skipped until UserData reports that the scene
        // has finished loading.
        if (!MonoInstancePool.getInstance<UserData>().finishLoadScene)
            return;

        if (ok_start)
        {
            m_swaitTime += Time.deltaTime;
            if (m_swaitTime >= start_waitTime)
            {
                ok_start = false;
                this.continueStep();
            }
        }

        base.onUpdate();

		if (move != null){
			move.onUpdate();
		}
        
        PlayArrowAni();
        PlayIgnoreTimeScaleEffect();

        switch (curStep) { 
		        case 1://滑动
                {
                    // Step 1 ends only once the current flow segment has spawned enemies and a key
                    // is held. It clears the tips and collider, restores time scale 1 and calls
                    // waitMoment with a 0.2 wait.
                    bool triggeredMonster = false;
                    if (LevelFlowCtrl.instance && LevelFlowCtrl.instance.curFlowContinue
                    && LevelFlowCtrl.instance.curFlowContinue.enemies.Count > 0)
                    {
                        triggeredMonster = true;
                    }
                    if (triggeredMonster && Input.anyKey)
                    {
                        manager.hideTip();
                        manager.hideBottomTip();
                        manager.hideCollider();
                        Time.timeScale = 1;
                        waitTime = 0.2f;
                        waitMoment();
                        }
                        break;
                }
            case 3://滑动
                {
                        // After s_waitTime of game time, step 3 freezes the game and disables the
                        // first event trigger's collider. It then opens dialog 820102, with next
                        // as the callback.
                        if (startWait)
                        {
                            s_waitTemp += Time.deltaTime;
                            if (s_waitTemp >= s_waitTime)
                            {
                                s_waitTemp = 0;
                                startWait = false;
                                Time.timeScale = 0;
                                LevelFlowCtrl.instance.curConfig.events[0].trigger.collider.enabled = false;
                                DialogManager.instance.Init(820102, true, this.next);
                                manager.hideCollider();
                            }
                        }
                        break;
                }
            case 5:
                {
                    break;
                }
              
            case 6:
                {
                    // Step 6 runs with time frozen, so it counts in real time. The first key press
                    // starts a 0.2 second wait, after which the tip is hidden and the guide
                    // advances; input is not read during the wait.
                    if (startWait)
                    {
                        s_waitTemp += RealTime.deltaTime;
                        if (s_waitTemp >= s_waitTime)
                        {
                            s_waitTemp = 0;
                            startWait = false;
                            manager.hideTip();
                            next();
                        }
                        return;
                    }
                    if (Input.anyKey)
                    {
                        startWait = true;
                        s_waitTime = 0.2f;
                    }
                    break;
                }
            case 11:
                {
                    break;
                }
        }
	}

	public override void onClick(){
        switch (curStep)
        {
		    case 0:
                {
                    // Step 0 is moved on by the opening dialog's callback, so taps are ignored.
                    break;
                }
		    case 1:
		    case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 11:
                {
                    // Other steps pass the tap to the click event, if it has been created yet.
                    if (curEvent != null)
                    {
                        curEvent.onClick();
                    }
                    break;
                }
        }
		
	}

	public virtual void next(){
		base.next();
	}
	/// <summary>
	/// Scans for the first unfinished step and stores it in GuideLocalData. If all are finished,
	/// curStep stays as it was.
	/// </summary>
	public override void continueStep() {
		//获取当前步骤
		for (int i = 0; i < maxStep; i++){
			if (!finished [i]){
				curStep = i;
                MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep = curStep;
				break;
			}
		}

		base.continueStep ();		
        int eventID = GuideModuleData.instance().getEventID(curStep);
        GuideModuleEventData.instance().getData(eventID);
        string content = GuideModuleEventData.instance().content_id;
        string description = GuideModuleEventData.instance().description;

        // The one-time setup also subscribes to level-flow segment entry and hides the sign UI,
        // which step 4 shows again.
        if (curEvent == null)
        {
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(this.waitMoment);

            LevelFlowCtrl.instance.eventOnEnterFlowContinue += eventOnEnterFlowContinue;
            UISignCtrl.instance.SetActive(false);
        }

        //第一次屏幕等待点击（开始时的点击）
        if (curStep == 0)
        {
            // Opens the opening dialog, which calls next when closed, and gives the player 100 SP.
            DialogManager.instance.ShowDungeonOPDialog(this.next);
            manager.hideCollider();
            manager.hideTip();
            
            Game.myPlayer.AddToProp(GlobalDef.NewHeroProperty.PRO_SP, 100, true, true);
        }
        else if (curStep == 1)
        {//引导技能框
            // Points at the SP slider with text 900505, shows a touch-to-continue tip and starts
            // the fight at normal speed.
            curEvent.trans = UIBattleManager.instance.GuideSPSlider;
            Time.timeScale = 1;
            curEvent.onEnter();
            manager.setArrowPos(0);
            manager.setContentPos(3);
            manager.setContent(manager.getContent(900505));
            manager.hideEffectFx();

            string tip = TextDataManager.GetText("GUIDE_TIP_TOUCH_CONTINUE");
            manager.setBottomTip(tip);

            Time.timeScale = 1f;
            LevelFlowCtrl.instance.FightBegin();
        }
        else if (curStep == 2)
        {
            // Shows the gesture animation and creates the mouse-move event, which step 7 sets up
            // again.
            waitTime = 0.1f;
            manager.activeCollider();
            manager.showGestureAni();
            manager.setContent2Pos(new Vector3(415, -220, 0));
            manager.setContent2(manager.getContent(900506));
            move = new GuideEventMouseMove();
            move.manager = manager;
            move.onEnter();
        }
        else if (curStep == 3)
        {
            // The rest of step 3 happens in onUpdate once the 0.2 second timer has run out.
            startWait = true;
        }
        else if (curStep == 4)
        {
            // Starts the battle UI, restores the sign UI and registers destroyBuild to hear about
            // barracks kills.
            Time.timeScale = 1;
            UIBattleManager.instance.GameStart();
            UISignCtrl.instance.SetActive(true);
            manager.hideTip();
            manager.hideCollider();
            string tip = TextDataManager.GetText("GUIDE_TIP_COMBO_SKILL");
            manager.setBottomTip(tip);
            
            LevelFlowCtrl.instance.LoginEventKillBarrack(destroyBuild);
        }
        else if (curStep == 5)
        {
            // Adds 9999999 to the combo count and 100 SP so the combo skill can be used.
            ComboCtrl.instance.AddCombo(9999999);
            Game.myPlayer.AddToProp(GlobalDef.NewHeroProperty.PRO_SP, 100, true, true);

            manager.hideBottomTip();
        }
        else if (curStep == 6)
        {
            // Freezes time and points at the combo UI with text 900507. It also moves the tip text
            // up 80 units and hides the top arrow.
            Time.timeScale = 0;
            curEvent.trans = UIBattleManager.instance.GuideComboTrans;
            curEvent.onEnter();
            manager.setArrowPos(2);
            manager.setContentPos(3);
            manager.hideEffectFx();
            manager.effectFx.gameObject.SetActive(false);
            manager.setContent(manager.getContent(900507));
            manager.stopAni();
            Vector3 temppos = manager.tipContent.transform.localPosition;
            temppos.y += 80;
            manager.tipContent.transform.localPosition = temppos;
            SafeGameObject.SetActiveSafe(manager.arrowTop.gameObject, false);

            string tip = TextDataManager.GetText("GUIDE_TIP_TOUCH_CONTINUE2");
            manager.setBottomTip(tip);
        }
        else if (curStep == 7)
        {
            manager.hideBottomTip();

            // Reuses the step-2 move event with playDragSkill as its action and autoNext set.
            manager.activeCollider();
            manager.showGestureAni2();
            manager.setContent2Pos(new Vector3(415, -220, 0));
            manager.setContent2(manager.getContent(900508));
            manager.playAni();

            move.manager = manager;
            move.m_action = playDragSkill;
            move.onEnter();
            move.autoNext = true;
        }
        else if (curStep == 8)
        {
            manager.hideCollider();

            string tip = TextDataManager.GetText("GUIDE_TIP_COMBO_STATE");
            manager.setBottomTip(tip);
        }
        else if (curStep == 9)
        {
        }
        else
        {
            // Any step past 9, that is 10 or 11, only hides both tips.
            manager.hideTip();
            manager.hideBottomTip();
        }
	}

    private void DeubgStep(int cur)
    {
    }
    //消灭第三波炮塔
    private void destroyBuild(int killed,int all)
    {
        // Hides the bottom tip once at least 4 are killed. For example, 4 of 6 hides it, while 3
        // leaves it shown.
        if (killed >= 4)
        {
            manager.hideBottomTip();
        }
    }
    /// <summary>
    /// Entering flow segment 2 turns dodging off in GuideLocalData. Segment 3 turns it back on and
    /// advances the guide.
    /// </summary>
    public void eventOnEnterFlowContinue(int idx)
    {
        switch (idx)
        {
            case 2:
                MonoInstancePool.getInstance<GuideLocalData>().canNotUseDodge = true; 
                break;
            case 3:
                MonoInstancePool.getInstance<GuideLocalData>().canNotUseDodge = false;
                next(); 
                break;
        }
    }

    //弹出Combo技能描述
    private void showComboDescribe()
    {
        // Freezes time and points the click event, arrow and text at the combo UI, with the effect
        // object switched off.
        Time.timeScale = 0;
        curEvent.trans = UIBattleManager.instance.GuideComboTrans;
        curEvent.onEnter();
        manager.setArrowPos(2);
        manager.setContentPos(3);
        manager.hideEffectFx();
        manager.effectFx.gameObject.SetActive(false);
        string content = GuideModuleEventData.instance().content_id;
        manager.setContent(content);
        manager.playAni();
    }

    private void load3DArrow()
    {
    }

    private void showArrow(Vector3 pos)
    {
    }
    private void hideArrow()
    {
    }
    private float simulateTime = 0;
    private void PlayArrowAni()
    {
        if (!isPlaying) return;
    }
    private bool isPlaying = false;
    private void stopArrowAni()
    {
    }

    //------------------------------特效-----------------
    private float simulateTimeEffect = 0;
    private bool isPlayingEffect = false;
    private void PlayIgnoreTimeScaleEffect()
    {
        if (!isPlayingEffect) return;
    }
    private void stopPlayParticleEffect()
    {
    }

    //播放拖拽技能
    private bool playDragSkill()
    {
        // Fails without acting unless the current level config has at least 4 events and the
        // fourth has at least 3 enemies.
        if (LevelFlowCtrl.instance.curConfig.events.Count < 4 || LevelFlowCtrl.instance.curConfig.events[3].enemies.Count < 3)
        {
            return false;
        }

        Time.timeScale = 1;
        Vector3 target = LevelFlowCtrl.instance.curConfig.events[3].enemies[2].transform.position;
        Vector3 start = Game.myPlayer.transform.position;
        // y is zeroed after normalizing, so the flat vector can be shorter than 1. For example, an
        // offset of (0, 3, 4) normalizes to (0, 0.6, 0.8), then becomes (0, 0, 0.8).
        Vector3 dir = Vector3.Normalize(target - start);
        dir.y = 0;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("dir", dir);
        // Sends the player into the super-sprint action state aimed at the fourth event's third
        // enemy, with the direction passed under the "dir" key.
        Game.myPlayer.SetCurActionState(enStat.STAT_ACTION_SUPERSPRINT, data);
        return true;
    }
}
