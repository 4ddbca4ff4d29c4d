/*
 * Runs a twelve-step battle tutorial on top of GuiModuleBase, driven by curStep and the finished
 * flags. onEnter resets all steps to unfinished, matches music volume to the platform setting and
 * spawns a 3D arrow effect. onUpdate waits s_waitTime of real time before the first continueStep.
 * After that it advances the arrow and effect particles by real time every frame and polls input
 * for steps 3, 5 and 6. continueStep picks the first unfinished step and sets up its UI, time
 * scale and arrow, and onClick handles taps for each step.
 */
using UnityEngine;
public class GuideModuleScene : GuiModuleBase
{
    /// <summary>
    /// Delay in real seconds before the first step appears; with 1f, onUpdate calls continueStep
    /// once, after about one second of unscaled time.
    /// </summary>
    private float s_waitTime = 1f;
    
    private GuideEventMouseMove move;
    //技能
    private GuideEventClickTransform secondBtn;
    private int cameraEventMask;

    /// <summary>
    /// Accumulates real time toward s_waitTime; ok_start turns true once the delay has passed and
    /// stays true, so the delayed continueStep runs once.
    /// </summary>
    private float m_swaitTime = 0;
    private bool ok_start = false;
    /// <summary>
    /// Timeout for step 3. If no key is pressed within 10 real seconds of the player starting a
    /// skill, that step's cleanup runs by itself.
    /// </summary>
    private float maxTime = 10f;

    public GuideModuleScene()
    {
    }

	public override void onEnter(int module){
        base.onEnter(module);

        // Loads the module's data before any continueStep call, because continueStep reads
        // GuideModuleData.getEventID for the current step.
        GuideModuleData.instance().getData(moduleID);

        curStep = 0;
		// Steps are numbered 0 to 11, and finished holds one flag per step.
		maxStep = 12;
        //模块步骤
		finished = new bool [maxStep];
		
		for(int i = 0 ; i < finished.Length;i++){
			finished[i] = false;
		}

        // Background and effect volumes follow the platform music setting: both 1 when enabled,
        // both 0 otherwise.
        if (AndroidScript.instance.MusicEnabled()) {
            UserData.instance.setBackGroundMusicVolume(1);
            UserData.instance.setMusicVolume(1);
        }
        else {
            UserData.instance.setBackGroundMusicVolume(0);
            UserData.instance.setMusicVolume(0);
        }

        // Must run before onUpdate and continueStep, which read arrowObj and the cached particles
        // array.
        load3DArrow();
    }

	public override void onUpdate(){
        //等待引导慢慢出现
        if (!ok_start) {
            // Counts with RealTime.deltaTime so the start delay still elapses when Time.timeScale
            // is 0.
            m_swaitTime += RealTime.deltaTime;
            if (m_swaitTime >= s_waitTime) {
                m_swaitTime = 0;
                ok_start = true;
                this.continueStep();
            }
        }
        base.onUpdate();
        if (move != null)
        {
            move.onUpdate();
        }

        // Both run every frame but only act while their isPlaying flags are set, stepping
        // particles by hand so they still animate while the game is frozen or slowed.
        PlayIgnoreTimeScale();
        PlayIgnoreTimeScaleEffect();

        switch (curStep)
        {
            case 1://滑动
                {
                    break;
                }
            case 3://滑动
                {
                    // Step 3 slows the game to 0.02 in continueStep. Nothing here happens until
                    // the player is actually using a skill.
                    if (!Game.myPlayer.IsSkilling)
                    {
                        return;
                    }
                    // A key press ends the slow motion: it restores time scale 1, clears the
                    // timeout counter, hides the tip and arrow and stops the manual particle
                    // stepping. finish blocks the timeout branch from running the same cleanup
                    // again.
                    if (Input.anyKeyDown)
                    {
                        curEvent.reset();
                        Time.timeScale = 1; tempTime = 0;
                        finish = true;
                        manager.hideTip();
                        isPlaying = false;
                        SafeGameObject.SetActiveSafe(arrowObj.gameObject, false);
                        simulateTime = 0;
                    }
                    else
                    {
                        if (finish) return;
                        // For example, with maxTime 10 and no key pressed, after 10 real seconds
                        // (only 0.2 seconds of game time at scale 0.02) the same cleanup runs.
                        tempTime += RealTime.deltaTime;
                        if (tempTime >= maxTime)
                        {
                            finish = true;
                            curEvent.reset();
                            Time.timeScale = 1;
                            manager.hideTip();
                            isPlaying = false;
                            SafeGameObject.SetActiveSafe(arrowObj.gameObject, false);
                            simulateTime = 0;
                        }
                    }
                    break;
                }
            case 5: 
                {
                    {
                        // Step 5 waits until the combo count is at least 5. Then a left mouse
                        // press or any touch restores normal time and advances, unless startWait
                        // is set.
                        if (ComboCtrl.instance.curCombo >= 5)
                        {
                            if (startWait) return;
                            if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
                            {
                                Time.timeScale = 1;
                                next();
                            }
                        }
                    }
                    break;
                }
            case 6:
                {
                    // In step 6, any key adds 9999999 to the combo count and hides the tip.
                    if (Input.anyKeyDown)
                    {
                        ComboCtrl.instance.AddCombo(9999999);
                        manager.hideTip();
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
                    // The opening tap is passed to the player's UserCursorControl as a guide key
                    // press before the tip, collider and 3D arrow are hidden.
                    UserCursorControl com = Game.myPlayer.GetComponent<UserCursorControl>();
                    if (com != null)
                    {
                        com.processKeyDownForGuide(Input.mousePosition);
                    }
                    manager.hideTip();
                    manager.hideCollider();

                    SafeGameObject.SetActiveSafe(arrowObj.gameObject, false); 
                    break;
                }
            case 1:
                {
                    // Taps are ignored in step 1, because continueStep already calls next for it.
                    break;
                }
            case 2:
                {
                    // Stops the pointer animation and hides the collider before the base class
                    // handles the click.
                    manager.stopAni();
                    manager.hideCollider();
                    base.onClick();
                    break;
                }
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 11:
                {
                    MonoInstancePool.getInstance<GuideLocalData>().setFinish(0);
                    base.onClick();
                    break;
                }
        }
		
	}

	public virtual void next(){
		base.next();
	}
	/// <summary>
	/// Scans for the first unfinished step and stores it in GuideLocalData. If every flag is set,
	/// curStep keeps its previous value.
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
        // Maps the step to its event ID and loads that event's text. content is used by steps 0, 3
        // and 9.
        int eventID = GuideModuleData.instance().getEventID(curStep);
        GuideModuleEventData.instance().getData(eventID);
        string content = GuideModuleEventData.instance().content_id;
        string description = GuideModuleEventData.instance().description;

        // curEvent is created once and reused by every later step. Its default finish callback is
        // waitMoment, and step 2 replaces it with next, which then stays in place.
        if (curEvent == null)
        {
            curEvent = new GuideEventClickTransform();
            curEvent.manager = manager;
            curEvent.finish = new GuideEventBase.Finished(this.waitMoment);
        }

        //第一次屏幕等待点击（开始时的点击）
        if (curStep == 0)
        {
            MonoInstancePool.getInstance<GuideLocalData>().setFinish(0);
            waitTime = 0.1f;
            if (UIHitEffectPanel.self)
            {
                UIHitEffectPanel.self.HidePanel();
            }
            ComboCtrl.instance.isEnable = false;
            manager.setEffectFxPos(new Vector3(111, 123, 0));
            manager.hideEffectFx();
            manager.setContent2Pos(new Vector3(415, -220, 0));
            manager.setContent2(content);
            // Subscribes DeubgStep to level-flow refresh events, and does so again each time step
            // 0 is set up.
            LevelFlowCtrl.instance.eventRefreshAction += DeubgStep;
        }
		else if( curStep == 1) { 
            waitTime = 0.2f;
            clicked = false;
			// Adds 3 stones and advances at once, then freezes the game, with next running before
			// timeScale drops to 0.
			SkillCtrl.instance.AddStone(3);
            next();
            Time.timeScale = 0;
        }
        else if (curStep == 2)
        {//引导技能框
            curEvent.trans = UIBattleManager.instance.pnlPVE.GetSkillTrans();
            curEvent.onEnter();
            manager.setArrowPos(1);
            manager.setContentPos(6);
            manager.setContent(content);
            manager.hideEffectFx();
            manager.playAni();
            curEvent.finish = new GuideEventBase.Finished(next);
        }
		else if( curStep == 3) { 
            waitTime = 0.2f;
            // Slows the game to 0.02, shows the text and puts the 3D arrow on the enemy returned
            // by GetFarEnemy. Particle stepping restarts from 0.
            Time.timeScale = 0.02f;
            finish = false;
            manager.setArrow2Pos(new Vector3(0, 0, 0));
            SafeGameObject.SetActiveSafe(manager.arrowRight2.gameObject, false);
            manager.setContent2Pos();
            manager.setContent2(content);

            isPlaying = true;
            simulateTime = 0;
            stopPlayParticle();
            Enemy enemy2 = EnemyCtrl.instance.GetFarEnemy(Game.myPlayer.transform);
            Vector3 pos = enemy2.transform.position;
            showArrow(pos);
		}
		else if(curStep == 4){
            // Restores the hit-effect panel and turns combos back on before advancing.
            if (UIHitEffectPanel.self)
            {
                UIHitEffectPanel.self.ShowPanel();
            }
            ComboCtrl.instance.isEnable = true;
            next();
		}else if( curStep == 5) {
		}else if(curStep == 6){
			next();
		}else if(curStep == 7){
			next();
		}else if(curStep == 8){
			manager.stopAni();
            manager.hideCollider();
		}
		else if( curStep == 9) {
            // Freezes time and places the arrow beside the player at ground level. For example, a
            // player at (2, 1, 5) gives an arrow at (1.9, 0, 4.7).
            Time.timeScale = 0;
			manager.hideCollider();
			manager.setContent2Pos(new Vector3(415, -220, 0));
			manager.setContent2(content);
			
			Vector3 pos = Game.myPlayer.transform.position;
			pos.x -= 0.1f;
			pos.z -= 0.3f;
			pos.y = 0;
            showArrow(pos);

            isPlaying = true;
            simulateTime = 0;
            stopPlayParticle();
		}
		else if( curStep == 10) { 
            // Unfreezes the game and stops the arrow's particle stepping and display.
            Time.timeScale = 1;

            isPlaying = false;
            stopPlayParticle();

            SafeGameObject.SetActiveSafe(arrowObj.gameObject, false);
        }
        else if (curStep == 11)
        {
            // Finds the finish window in the scene and points the click event at its back button.
            // It also starts real-time stepping of the manager's particleFx children.
            UIPVEFinishWin win = (UIPVEFinishWin)GameObject.FindObjectOfType(typeof(UIPVEFinishWin));
            Transform btnTrans = win.backToMainScene.transform;
            curEvent.trans = btnTrans;
            curEvent.onEnter();
            manager.setArrowPos(3);
            manager.playAni();

            isPlayingEffect = true;
            particles1 = manager.particleFx.GetComponentsInChildren<ParticleSystem>();
        }
        else
        {
            // Reached for any step number not handled above.
            MonoInstancePool.getInstance<GuideLocalData>().setFinish(0);
        }
	}

    /// <summary>
    /// Level-flow refresh index 2 calls waitSencd(2), and index 3 advances the guide. Other indexes
    /// are ignored.
    /// </summary>
    private void DeubgStep(int cur)
    {
        if (cur == 2)
        {
            waitSencd(2);
        }
        else if (cur == 3)
        {
            next();
        }
    }

    //弹出Combo技能描述
    private void showComboDescribe()
    {
        // Freezes time and points the click event, arrow and text at the combo UI, with the effect
        // object switched off.
        showed = true;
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


    private GameObject arrowObj;
    private ParticleSystem[] particles;
    /// <summary>
    /// Loads the arrow prefab, instantiates it with the prefab's rotation at a fixed start point
    /// and caches its particle systems for manual stepping.
    /// </summary>
    private void load3DArrow()
    {
        GameObject temp = Resources.Load("Prefab/Effect/UI/UI_jantoubianji") as GameObject;
        arrowObj = GameObject.Instantiate(temp, Vector3.zero, temp.transform.rotation) as GameObject;
        arrowObj.transform.position = new Vector3(0.17f, 0, 0.22f);
        particles = arrowObj.GetComponentsInChildren<ParticleSystem>();
    }

    private void showArrow(Vector3 pos)
    {        
        arrowObj.gameObject.SetActive(true);
        arrowObj.transform.position = pos;
    }

    private float simulateTime = 0;
    private bool isPlaying = false;
    //用于修复暂停游戏的时候，箭头特效始终为0的 问题
    private void PlayIgnoreTimeScale()
    {
        if (!isPlaying) return;
        // Runs at three times real speed. After 0.5 real seconds the systems are simulated to 1.5
        // seconds; Simulate restarts by default, so each frame replays from the beginning to
        // simulateTime.
        simulateTime += RealTime.deltaTime * 3;
        for (int i = 0; i < particles.Length; ++i)
        {
            particles[i].Simulate(simulateTime);
        }
    }
    private void stopPlayParticle()
    {
        // Stops every cached arrow particle system; callers also clear or set isPlaying so
        // onUpdate stops or restarts stepping.
        for (int i = 0; i < particles.Length; ++i)
        {
            particles[i].Stop();
        }
    }
    /// <summary>
    /// Filled in step 11 from the manager's particleFx and stepped by PlayIgnoreTimeScaleEffect.
    /// </summary>
    private ParticleSystem[] particles1;
    private float tempTime = 0;
    private bool finish = false;
    private bool showed = false;
    private bool clicked = false;

    //------------------------------特效-----------------
    private float simulateTimeEffect = 0;
    private bool isPlayingEffect = false;
    //用于修复暂停游戏的时候，箭头特效始终为0的 问题
    private void PlayIgnoreTimeScaleEffect()
    {
        if (!isPlayingEffect) return;
        // Unlike the arrow, this effect is stepped at one times real speed.
        simulateTimeEffect += RealTime.deltaTime;
        for (int i = 0; i < particles1.Length; ++i)
        {
            particles1[i].Simulate(simulateTimeEffect);
        }
    }
    private void stopPlayParticleEffect()
    {
        // Stops each particle system cached in particles1.
        for (int i = 0; i < particles1.Length; ++i)
        {
            particles1[i].Stop();
        }
    }
}
