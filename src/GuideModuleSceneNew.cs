/*
 * Runs the scripted first-battle tutorial as a fifteen-slot step machine driven by the base guide
 * class. onEnter resets the step flags and loads a hidden 3D arrow, and onUpdate then waits a
 * short time before the first continueStep. Each call to continueStep picks the first unfinished
 * step and sets up that step's time scale, arrow, tips and click target. Steps advance through
 * next(), which is called from cutscene callbacks, dialog-finish delegates, level-flow events,
 * clicks or the step-4 timeout. Arrow and UI particles are simulated by hand from real time, so
 * they keep animating while Time.timeScale is 0 or slowed.
 */
using UnityEngine;

#region 只有场景

//这个初始化剧情
public class GuideModuleSceneNew : GuiModuleBase
{
    /// <summary>
    /// s_waitTime is the threshold for m_swaitTime, which onUpdate advances by Time.timeScale once
    /// per frame rather than by seconds. At a time scale of 1, the first continueStep fires after 5
    /// frames, and while the scale is 0 it never fires.
    /// </summary>
    private float s_waitTime = 5f;
    private float m_swaitTime;

    private bool ok_start;

    private GameObject arrowObj;
    private ParticleSystem[] particles;
    /// <summary>
    /// Stays null until step 12 fills it from the manager's particle effect.
    /// </summary>
    private ParticleSystem[] particlesUI = null;

    private CutsceneManager cutManager;
    /// <summary>
    /// While this is set, onUpdate counts playCutsceneDelayTime down by Time.timeScale per frame
    /// and starts the first cutscene once it drops below zero.
    /// </summary>
    private bool bPlayCutscene;

    private bool showed;
    private bool clicked;

    private float tempTime;
    private float playCutsceneDelayTime = 5f;
    private bool finish;

    private bool isPlaying;
    private float simulateTime;

    private bool isPlayingEffect;
    private float simulateTimeEffect;
    /// <summary>
    /// Real-time limit in seconds for step 4, after which the guide moves on without a key press.
    /// </summary>
    private float maxTime = 10;

    public override void onEnter(int module)
    {
        base.onEnter(module);

        // Entering always starts from step 0 with all 15 flags cleared, so the guide restarts from
        // its beginning.
        GuideModuleData.instance().getData(moduleID);

        curStep = 0;
        maxStep = 15;
        finished = new bool[maxStep];
        for (int i = 0; i < finished.Length; i++)
        {
            finished[i] = false;
        }


        // On this channel, when coming from or sitting in the Menu scene, both volume settings are
        // forced to full or to zero to match the platform music switch.
        if (ChannelMgr.GetInstance().IsCM())
        {
            if (string.Compare(MonoInstancePool.getInstance<UserData>(true, null).previousSceneName, "Menu") == 0
            || string.Compare(Application.loadedLevelName, "Menu") == 0)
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

        // The first continueStep is deferred to onUpdate, through ok_start and the wait counter,
        // rather than called here.
        ok_start = true;

        // The arrow must exist before any step calls showArrow or hideArrow.
        load3DArrow();
    }


    void OnAwake()
    {
        // Registers onGameStart with the game controller's state listener.
        GameCtrl.instance.ListenGameState(new GameCtrl.DelGameState(onGameStart), null, null);
    }

    void onGameStart()
    {


        // If a cutscene countdown is already running, zeroing the delay makes the next onUpdate
        // play it. Otherwise LoadCutscene runs its first-time setup and resets the delay to 5.
        playCutsceneDelayTime = 0;
        LoadCutscene();


    }

    void LoadCutscene()
    {
        // The cutscene callbacks are subscribed only on the first call, so they never run twice
        // for one event.
        if (cutManager == null)
        {
            cutManager = CutsceneManager.instance;
            cutManager.onFirstSceneEnd += firstSceneAniEnd;
            cutManager.onSecondSceneEnd += secondSceneAniEnd;
            cutManager.onSecondSceneStart += secondSceneAniStart;
            bPlayCutscene = true;
            playCutsceneDelayTime = 5.0f;

        }
    }

    private void PlayCutscene()
    {
        cutManager.SetMyPlayer(Game.myPlayer);
        cutManager.PlayFirstCutscene();
        // Keeps the first flow event's trigger off while the cutscene plays. Step 2 turns it back
        // on.
        LevelFlowCtrl.instance.curConfig.events[0].trigger.collider.enabled = false;
    }






    public override void onUpdate()
    {
        base.onUpdate();

        if (ok_start)
        {
            m_swaitTime += Time.timeScale;
        }

        if (m_swaitTime >= s_waitTime && ok_start)
        {
            ok_start = false;
            continueStep();
        }

        if (bPlayCutscene)
        {
            playCutsceneDelayTime -= Time.timeScale;
            if (playCutsceneDelayTime < 0)
            {
                bPlayCutscene = false;
                PlayCutscene();
            }
        }

        PlayArrowAni();
        PlayIgnoreTimeScaleEffect();

        // Only step 4 needs polling. It does nothing until the player is using a skill, then
        // advances on any key except G while the game is not paused, or after maxTime seconds of
        // unscaled time.
        switch (curStep)
        {
            case 4:

                if (!Game.myPlayer.IsSkilling)
                {
                    return;
                }
                if (Input.anyKeyDown && !Input.GetKeyDown(KeyCode.G) && !(GameCtrl.isPause))
                {
                    curEvent.reset();
                    Time.timeScale = 1;
                    hideArrow();
                    string SelectPlayerText = TextDataManager.GetText("GUIDE_TIP_USE_SKILL");
                    manager.setBottomTip(SelectPlayerText);
                    next();
                    return;
                }

                if (finish)
                {
                    return;
                }

                // RealTime is used because step 4 runs at a time scale of 0.02, so scaled time
                // would take about 50 times longer.
                tempTime += RealTime.deltaTime;

                if (tempTime >= maxTime)
                {
                    finish = true;
                    Time.timeScale = 1;
                    hideArrow();
                    string SelectPlayerText = TextDataManager.GetText("GUIDE_TIP_USE_SKILL");
                    manager.setBottomTip(SelectPlayerText);
                    next();
                }

                break;
        }
    }
    public override void onClick()
    {
        switch (curStep)
        {
            case 2:
                // Sends a key press at a fixed fraction of the screen size so that the player acts
                // as if it had clicked there, then swaps the arrow and tip for the auto-attack
                // hint.
                UserCursorControl userState = Game.myPlayer.GetComponent<UserCursorControl>();
                if (userState != null)
                {
                    userState.processKeyDownForGuide(new Vector3(Screen.width * 0.51171875f, Screen.height * 0.69305557f));
                }
                manager.hideTip();
                manager.hideCollider();
                SafeGameObject.SetActiveSafe(arrowObj.gameObject, false);
                string SelectPlayerText = TextDataManager.GetText("GUIDE_TIP_FACE_ENEMY_AUTO_ATK");
                manager.setBottomTip(SelectPlayerText);
                break;

            // In these steps the click goes to the highlighted-transform event, which decides
            // whether the step is complete.
            case 3:
            case 5:
            case 7:
            case 11:
            case 12:
                if (curEvent != null)
                {
                    curEvent.onClick();
                }
                break;
        }
    }

    public virtual void next()
    {
        base.next();
    }

    public override void continueStep()
    {
        // Picks the lowest unfinished index and records it in local data. If every flag is set,
        // curStep keeps its previous value.
        int i = 0;
        do
        {
            if (finished[i] == false)
            {
                curStep = i;
                MonoInstancePool.getInstance<GuideLocalData>(true, null).curGuideModuleStep = curStep;
                break;
            }
            i++;

        }
        while (i < maxStep);

        base.continueStep();

        string SelectPlayerText = string.Empty;
        string TouchForContinueText = string.Empty;

        // The click event and the level-flow subscription are created once per module entry and
        // reused by later steps. The event's default finish runs waitMoment.
        if (curEvent == null)
        {
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(waitMoment);

            LevelFlowCtrl.instance.eventOnEnterFlowContinue += new LevelFlowCtrl.DelOnEnterFlowContinue(eventOnEnterFlowContinue);

            UISignCtrl.instance.SetActive(false);
        }

        if (curStep == 0)
        {
            ComboCtrl.instance.isEnable = false;
            LevelFlowCtrl.instance.curConfig.events[0].trigger.collider.enabled = false;
            LoadCutscene();//开始播放过场
            SkillCtrl.instance.isIncessant = false;
            // The stone taken away here is returned at step 3, when the skill is introduced.
            SkillCtrl.instance.AddStone(-100);
            // Blocks going back until firstSceneAniEnd clears the flag.
            MonoInstancePool.getInstance<GuideLocalData>(true, null).canNotClickBack = true;
        }
        else if (curStep == 1)
        {
            // Advances only when the dialog reports that it has finished.
            DialogManager.instance.Init(820100, true, new DialogManager.DelFinish(next));
            manager.hideCollider();
        }
        else if (curStep == 2)
        {
            Game.myPlayer.SetUserState();
            UISignCtrl.instance.SetActive(true);
            LevelFlowCtrl.instance.curConfig.events[0].trigger.collider.enabled = true;
            manager.activeCollider();
            showArrow(new Vector3(0.17f, 0, 0.22f));
            // Step 2 finishes from the click handler and level-flow events rather than
            // automatically.
            curEvent.autoNext = false;
            manager.setEffectFxPos(new Vector3(0, 123, 0));
            manager.hideEffectFx();
            manager.setContent2Pos(new Vector3(415, -220, 0));
            manager.setContent2(manager.getContent(900501));
        }
        else if (curStep == 3)
        {
            waitTime = 0.1f;
            // The game is frozen until the skill button is clicked, and the eventOnClick lambda
            // restores the time scale to 1.
            Time.timeScale = 0;
            manager.hideBottomTip();
            SkillCtrl.instance.AddStone(100);
            SkillCtrl.instance.isIncessant = true;
            curEvent.trans = UIBattleManager.instance.pnlPVE.GetSkillTrans();
            curEvent.eventOnClick = () => { Time.timeScale = 1; };
            curEvent.onEnter();
            manager.setArrowPos(1);
            manager.setContentPos(6);
            manager.setContent(manager.getContent(900502));
            manager.hideEffectFx();
            manager.playAni();
            curEvent.autoNext = true;
        }
        else if (curStep == 4)
        {
            Time.timeScale = 0.02f;//子弹慢动作
            manager.activeCollider();
            // Points the arrow at the second enemy of the second flow event. isPlaying turns on
            // the real-time arrow particle simulation.
            Enemy enemy = LevelFlowCtrl.instance.curConfig.events[1].enemies[1];
            Vector3 position = enemy.transform.position;
            showArrow(position);
            PlayArrowAni();
            isPlaying = true;
            manager.setContent2Pos(new Vector3(415, -220, 0));
            manager.setContent2(manager.getContent(900504));
        }
        else if (curStep == 5)
        {
            manager.hideCollider();
            hideArrow();
        }
        else if (curStep == 6)
        {
            Time.timeScale = 0;
            // Grants 100 SP while the game is frozen, ready for the next instruction.
            Game.myPlayer.AddToProp(GlobalDef.NewHeroProperty.PRO_SP, 100.00f, true, true);
            manager.hideCollider();
            manager.setContent2Pos(new Vector3(415, -220, 0));
            manager.setContent2(manager.getContent(900503));
            showArrow(new Vector3(2.587f, 0, 3.796f));
            manager.hideBottomTip();
        }
        else if (curStep == 7)
        {
            Time.timeScale = 1;
            hideArrow();
            manager.hideCollider();
        }
        else if (curStep == 8)
        {
            // Step 8 has no setup of its own and passes straight through.
            next();
        }
        else if (curStep == 9)
        {
            Time.timeScale = 1;
            hideArrow();
            manager.hideCollider();
            string dodge = TextDataManager.GetText("GUIDE_TIP_DOUBLE_CLICK_2_DODGE");
            manager.setBottomTip(dodge);
        }
        else if (curStep == 10 || curStep == 11)
        {

        }
        else if (curStep == 12)
        {
            UIPVEFinishWin uiFinWin = (UIPVEFinishWin)Object.FindObjectOfType(typeof(UIPVEFinishWin));
            Transform trans = uiFinWin.backToMainScene.transform;
            curEvent.trans = trans;
            curEvent.onEnter();
            manager.setArrowPos(3);
            manager.playAni();
            isPlayingEffect = true;
            particlesUI = manager.particleFx.GetComponentsInChildren<ParticleSystem>();
            curEvent.autoNext = true;
            // Replacing finish with next makes completing this click go on to step 13, which lands
            // in the final branch.
            curEvent.finish = new GuideEventBase.Finished(next);
        }
        else
        {
            stopPlayParticleEffect();
            // Marks guide module 0 as finished and saves it before leaving.
            MonoInstancePool.getInstance<GuideLocalData>(true, null).setFinish(0);
            MonoInstancePool.getInstance<GuideLocalData>(true, null).saveData();
            onExit();
        }

    }


    void DeubgStep(int cur)
    {
    }

    public void eventOnEnterFlowContinue(int idx)
    {

        // Reacts to the index of each level-flow stage entered. Stage 1 waits 0.2 before the next
        // step, stage 4 advances immediately, and stages 2, 6 and 7 only tidy the UI.
        switch (idx)
        {
            case 0:
                return;
            case 1:
                waitTime = 0.2f;
                waitMoment();
                break;

            case 2:
                manager.hideCollider();
                break;
            case 3:
                break;
            case 4:
                this.next();
                break;
            case 5:
                break;

            case 6:
                manager.hideBottomTip();
                break;
            case 7:
                manager.hideBottomTip();
                break;
            case 8:
                break;
        }
    }

    void showComboDescribe()
    {
        showed = true;
        // Freezes the game and points the guide at the combo UI, with text taken from the module
        // event data.
        Time.timeScale = 0;//gamepause
        curEvent.trans = UIBattleManager.instance.GuideComboTrans;
        curEvent.onEnter();
        manager.setArrowPos(2);
        manager.setContentPos(3);
        manager.hideEffectFx();
        manager.effectFx.gameObject.SetActive(false);
        string content_id = GuideModuleEventData.instance().content_id;
        manager.setContent(content_id);
        manager.playAni();
    }


    private void load3DArrow()
    {
        GameObject lockObj = Resources.Load("Prefab/Effect/UI/UI_jantoubianji") as GameObject;
        arrowObj = Object.Instantiate(lockObj, Vector3.zero, lockObj.transform.rotation) as GameObject;
        // Placed at the same spot that step 2 shows it, and kept hidden until then.
        arrowObj.transform.position = new Vector3(0.17f, 0, 0.22f);
        particles = arrowObj.GetComponentsInChildren<ParticleSystem>();
        arrowObj.gameObject.SetActive(false);
    }

    private void showArrow(Vector3 pos)
    {
        arrowObj.gameObject.SetActive(true);
        arrowObj.transform.position = pos;
    }

    private void hideArrow()
    {
        stopArrowAni();
        arrowObj.gameObject.SetActive(false);
    }

    private void PlayArrowAni()
    {
        if (!isPlaying || !arrowObj.gameObject.activeSelf)
        {
            return;
        }

        // Simulate restarts the system and runs it up to the accumulated time each frame, so the
        // arrow animates at three times real speed whatever the time scale is.
        simulateTime += RealTime.deltaTime * 3;
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Simulate(simulateTime);
        }

    }

    private void stopArrowAni()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Stop();
        }
    }

    private void PlayIgnoreTimeScaleEffect()
    {

        if (!isPlayingEffect)
        {
            return;
        }

        // Same real-time simulation as the arrow, but at normal speed, for the step-12 UI effect.
        simulateTimeEffect += RealTime.deltaTime;

        for (int i = 0; i < particlesUI.Length; i++)
        {
            particlesUI[i].Simulate(simulateTimeEffect);
        }
    }

    private void stopPlayParticleEffect()
    {
        for (int i = 0; i < particlesUI.Length; i++)
        {
            particlesUI[i].Stop();
        }
    }

    public void firstSceneAniEnd()
    {
        // The first cutscene is over, so going back is allowed again and the guide moves to the
        // step after 0.
        MonoInstancePool.getInstance<GuideLocalData>(true, null).canNotClickBack = false;
        next();
    }

    public void secondSceneAniStart()
    {
        MonoInstancePool.getInstance<GuideLocalData>(true, null).canNotClickBack = true;
    }

    public void secondSceneAniEnd()
    {

        MonoInstancePool.getInstance<GuideLocalData>(true, null).canNotClickBack = false;
        // Pauses the game during the follow-up dialog. endSecondAni resumes it and advances the
        // step.
        Time.timeScale = 0;

        DialogManager.instance.Init(820101, true, new DialogManager.DelFinish(endSecondAni));
    }

    private void endSecondAni()
    {

        Time.timeScale = 1;
        next();
    }

    public Vector3 getArrowDir()
    {

        Vector3 dir = (arrowObj.transform.position - Game.myPlayer.transform.position);
        // Zeroing y before normalizing gives a flat unit direction from the player to the arrow.
        // If the two positions match horizontally, the result is the zero vector.
        dir.y = 0;
        return dir.normalized;
    }
}

#endregion
