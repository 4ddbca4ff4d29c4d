/*
 * Drives the locally controlled hero on top of Player. It builds the hero's animation set from a
 * shared source Animation and turns a full combo rage into super mode. Each frame, Update
 * positions the XuLi bar, regenerates SP on a timer, tracks the grab start, polls pet pickups and
 * checks dash-attack readiness. Incoming hits are reshaped before the base class sees them: a
 * share can go to the general, PVP attack differences are added, and dodge-type hits trigger an
 * evade. On death the hero either schedules a revive at a buff-derived HP or shows a revive
 * prompt, and OnRevive restores HP from m_reviveHP when it is positive. Grabbing spans DoGrab,
 * UpdateGrabTransform and Update through the GrabStart flag and grabTimeCount.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GlobalDef;
using PathologicalGames;

public class MyPlayer : Player
{
    /// <summary>
    /// Set to true by ComboMaxCB when rage fills and cleared by SuperModeEnd; ComboMaxCB reads it
    /// to run the anger entry only once per super mode.
    /// </summary>
    private bool m_superMode = false;
    /// <summary>
    /// Super mode effect; SuperModeEnd despawns it when present and always nulls it.
    /// </summary>
    public Transform m_superFx;
	public SphereCollider m_searchNearCollider;
    /// <summary>
    /// Created hidden in Init; Update repositions it only while it is active in the hierarchy.
    /// </summary>
    public HandleChildUISlider m_xuLiProgressBar;
    /// <summary>
    /// Maintained by CheckDashAttack: becomes true once continuous movement outlasts m_dash_time,
    /// and drops back to false on leaving the move state.
    /// </summary>
    public bool m_canDashAttack;
    /// <summary>
    /// Seconds spent continuously in the move state; reset to zero in any other state.
    /// </summary>
    public float m_dashAttackTime;
    public float m_touchLen;
    /// <summary>
    /// Dash effect spawned when a dash attack becomes available and despawned when the hero stops
    /// moving.
    /// </summary>
    public Transform m_dashWing;
    /// <summary>
    /// Movement time threshold for a dash attack, read from global parameters in Init.
    /// </summary>
    private float m_dash_time;
    /// <summary>
    /// True from DoGrab until Update finds the "grabstart" clip no longer playing.
    /// </summary>
    private bool m_grabStart;
    private bool m_autoFight;
    private bool m_caocaoCloud = false;
    /// <summary>
    /// Seconds accumulated toward the next SP regeneration tick in Update.
    /// </summary>
    private float timeParamSP = 0;
    /// <summary>
    /// Invoked at the end of OnRevive, after base.OnRevive, when a handler is attached.
    /// </summary>
    public DelOnRevive eventOnRevive;
    /// <summary>
    /// Set by OnSkill after it may have slowed time. OnCancelSkill restores time only while this is
    /// set, and clears it only when the restore happens.
    /// </summary>
    private bool isEnterSkill;
    /// <summary>
    /// Non-null only after LoadPet succeeds; UpdateCheckDropItems does nothing while this is null.
    /// </summary>
    private Pet_eagle m_pet;
    /// <summary>
    /// Grows by Time.deltaTime in UpdateGrabTransform and is used as its lerp factor; DoGrab resets
    /// it, so the pull completes after about one second of updates.
    /// </summary>
    private float grabTimeCount = 0;
    /// <summary>
    /// Frame countdown for pet pickup checks. Starting at 60 and firing when it drops below zero,
    /// CheckDropItems runs once every 61 calls of UpdateCheckDropItems.
    /// </summary>
    private int checkTick = 60;
    /// <summary>
    /// Taken from the main camera in Start; OnSkill uses it to zoom.
    /// </summary>
    public CamMove m_camScript
    {
        get;
        set;
    }
    public bool SuperMode
    {
        set
        {
            m_superMode = value;
        }

        get
        {
            return m_superMode;
        }
    }
    public bool GrabStart
    {
        set
        {
            m_grabStart = value;
        }
        get
        {
            return m_grabStart;
        }
    }
    public bool AutoFight
    {
        set
        {
            m_autoFight = value;
        }
        get
        {
            return m_autoFight;
        }
    }
    public bool CaocaoCloud
    {
        set
        {
            m_caocaoCloud = value;
        }
        get
        {
            return m_caocaoCloud;
        }
    }

    private void OnDisable()
    {
    }
    /// <summary>
    /// The unit type is assigned before base.Awake so it is already in place while the base class
    /// initializes. ComboMaxCB is then registered so rage refreshes reach this hero.
    /// </summary>
    protected override void Awake()
    {
        m_unitType = enCharacterType.CHAR_TYPE_MYPLAYER;
        base.Awake();

        ComboCtrl.instance.LoginEventRefreshRage(ComboMaxCB);
    }

    /// <summary>
    /// Needs a main camera carrying CamMove. Only Endless levels subscribe to exit notifications
    /// through RegistLevelCtrlEvent.
    /// </summary>
    protected override void Start()
    {
        m_caocaoCloud = false;
        base.Start();
        m_camScript = Camera.main.GetComponent<CamMove>();
        m_scriptSkill.SetSkillArrow();
        if (LevelData.levelType == LevelType.Endless)
        {
            RegistLevelCtrlEvent();
        }
    }
    public override void Init(object[] parm)
    {
        // The PVP hero AI resource is set before base.Init runs.
        if (LevelData.IsPVPMode)
        {
            SetAIRes(AIPrefab.Get.pvpHeroAI);
        }
        base.Init(parm);

        m_grabCollider = GetComponentInChildren<PlayerGrabCollider>();
        m_stateMgr.SetCurControlState(enStat.STAT_CONTROL_USER);
        invincible = false;
        SuperMode = false;

        // The bar prefab is loaded from Resources, instantiated and kept hidden until it is shown
        // elsewhere; from then on, Update handles its position.
        string name = "XuLiSkillProgressBar";
        Vector3 pos = this.transform.position + new Vector3(0, GetModHeight() + 0.2f, 0);
        pos = Camera.main.WorldToViewportPoint(pos);
        GameObject resSpell = Resources.Load("Prefab/UI/Battle/" + name) as GameObject;
        GameObject goXuliBar = (GameObject)GameObject.Instantiate(resSpell);
        m_xuLiProgressBar = goXuliBar.GetComponent<HandleChildUISlider>();
        m_xuLiProgressBar.gameObject.SetActiveSafe(false);

        m_dash_time = StaticGlobal_parameter.Instance().GetParam(850067);
        this.myGameObject.AddComponent<UserCursorControl>();

        // Outside Arcade levels, each buff ID of the dressed fashion is applied once, with this
        // hero as the source.
        if (LevelData.levelType != LevelType.Arcade)
        {
            FashionData fashion = FashionManager.instance.GetCurDressedFashion();
            if (fashion != null)
            {
                List<int> buffIDList = fashion.buffIDList;
                for (int i = 0; i < buffIDList.Count; i++)
                {
                    int buffID = buffIDList[i];
                    AddBuffByID(buffID, null, myTransform, 1, this);
                }
            }
        }
    }

    protected override void Update()
    {
        
        base.Update();

       // The Z key dumps property sets to the log. With arcade data only the player is logged;
       // otherwise both generals and both players are logged and then refreshed.
       if (Input.GetKeyDown(KeyCode.Z))
        {
            HeroDataArcade ardata = ObjectManager.myPlayer.m_data as HeroDataArcade;
            if (ardata != null)
            {
                ardata.LogCatProperty("MyPlayer");
            }
            else
            {
                ((HeroData)ObjectManager.myGeneral.m_data).LogCatProperty("My General");
                ((HeroData)ObjectManager.enemyGeneral.m_data).LogCatProperty("Enemy General");
                ((HeroData)ObjectManager.myGeneral.m_data).refreshProperty();
                ((HeroData)ObjectManager.enemyGeneral.m_data).refreshProperty();
                ((HeroData)ObjectManager.myPlayer.m_data).LogCatProperty("My Player");
                ((HeroData)ObjectManager.enemyPlayer.m_data).LogCatProperty("Enemy Player");
                ((HeroData)ObjectManager.myPlayer.m_data).refreshProperty();
                ((HeroData)ObjectManager.enemyPlayer.m_data).refreshProperty();
            }
        }
        // The X key logs property 30 for both players side by side.
        if (Input.GetKeyDown(KeyCode.X))
        {
            float bb = ObjectManager.myPlayer.GetDataCurPro(30);
            float ebb = ObjectManager.enemyPlayer.GetDataCurPro(30);
            Debug.LogError("==body==" + bb + "===enemybody==" + ebb);
        }
        // Keeps the bar above the hero's head on screen: the head point goes to the main camera's
        // viewport, and that viewport point goes back to world space through the UI camera.
        if (m_xuLiProgressBar != null && m_xuLiProgressBar.gameObject.activeInHierarchy)
        {
            Vector3 pos = this.transform.position + new Vector3(0, GetModHeight() + 0.2f, 0);
            pos = Camera.main.WorldToViewportPoint(pos);
            m_xuLiProgressBar.transform.position = ObjectManager.uiCamera.camera.ViewportToWorldPoint(pos);
        }
        // Clears the grab flag once the "grabstart" clip set by DoGrab has finished.
        if (GrabStart && !m_animation.IsPlaying("grabstart"))
        {
            GrabStart = false;
        }
        // Time-based SP regeneration. For example, if getMaxPro(5) returns 3, the parameter amount
        // of SP is added roughly every 3 seconds; the counter resets to zero, so any overshoot is
        // dropped.
        if (m_data != null)
        {
            timeParamSP += Time.deltaTime;
            if (timeParamSP > m_data.getMaxPro(5))
            {
                timeParamSP = 0;
              
                int addVal = StaticGlobal_parameter.Instance().getInt(850049, "parameter");
                AddToProp(NewHeroProperty.PRO_SP, addVal);
            }
        }

       UpdateCheckDropItems();
       CheckDashAttack();
    }

    /// <summary>
    /// Runs when ComboCtrl refreshes rage; only min reaching max counts. The anger state and the
    /// extra buff linked through buff state 138 are applied only on the change into super mode, and
    /// later callbacks while already super only set the flag again.
    /// </summary>
    public void ComboMaxCB(int min, int max)
    {
        if (min >= max)
        {
            if (false == SuperMode)
            {
                m_stateMgr.SetCurActionState(enStat.STAT_ACTION_ANGER);

                if (m_data.HasBuffState(138))
                {
                    BufferParams param = m_data.getStateParam(138);
                    AddBuffByID((int)param.num, null, null, 1, this);
                }
            }
            SuperMode = true;
        }
    }

    /// <summary>
    /// Reverses ComboMaxCB: despawns the super effect, rebuilds the shadow, and removes two fixed
    /// buffs plus the buff whose ID is carried in buff state 138's num. OnDead calls it on every
    /// death.
    /// </summary>
    public void SuperModeEnd()
    {

        if (null != m_superFx)
        {
            PrefabManager.Instance().Despawn(m_superFx);
        }
        m_superFx = null;
        SuperMode = false;
        SetShadow();

        RemoveBuffByID(450041);
        RemoveBuffByID(450042);

        if (m_data.HasBuffState(138))
        {
            BufferParams param = m_data.getStateParam(138);
            RemoveBuffByID((int)param.num);
        }
    }

    /// <summary>
    /// Grants 100 SP, passing true as AddToProp's third argument.
    /// </summary>
    private void KMDebug()
    {
        AddToProp(NewHeroProperty.PRO_SP, 100, true);
    }
    /// <summary>
    /// Keeps a single "player_arrow" per hero: the previous one is despawned before a new one is
    /// spawned, parented to the hero and rotated to its current facing.
    /// </summary>
    public override void SetShadow()
    {
        base.SetShadow();
        if (m_arrowShadow != null)
        {
            PrefabManager.Instance().Despawn(m_arrowShadow);
        }
        m_arrowShadow = null;
        m_arrowShadow = PrefabManager.Instance().Spawn("player_arrow");

        m_arrowShadow.parent = m_transform;
        m_arrowShadow.gameObject.SetActiveSafe(true);
        m_arrowShadow.GetComponent<Shadow>().Pickparent(m_transform);
        m_arrowShadow.rotation = GetCurRotation();
    }

    /// <summary>
    /// In PVP the walk distance is zero; elsewhere it comes from the hero data.
    /// </summary>
    public override float GetWalkDis()
    {
        if (LevelData.IsPVPMode)
            return 0f;
        else
            return m_data.GetWalkDis();
    }
    /// <summary>
    /// A usable skill's range is stored in hundredths, so a range of 250 gives 2.5; with no usable
    /// skill, the normal attack distance is used, so the initial 0.2 is always overwritten.
    /// </summary>
    public override float GetAtkDis()
    {
        float atkDis = .2f;
        SkillItem skill = GetCanUseSkill();
        if (skill != null)
        {
            atkDis = skill.GetRange() / 100.0f;
        
        }
        else
        {
           atkDis = GetNormalAtkDis();
        }

        return atkDis;
    }

    /// <summary>
    /// Copies clips from the shared playerAniObj into this hero's Animation under weapon-neutral
    /// names. For E_KNIFE, "attack01_blade" is stored as "attack1" and "t01_blade" as "1t", so
    /// state code can play the same names for every weapon. An unknown type logs an error and
    /// leaves the suffix empty, so unsuffixed names are looked up. Layers end up as 0 for
    /// locomotion, 1 for attacks, 2 for skills, grabstart and dodge, 3 for change and behitdown,
    /// and 4 for grabs, dash and death; in Unity's Animation component, higher layers take weight
    /// first.
    /// </summary>
    public override bool SetAnimation(int weaponType, int aniPoolType)
    {
        Animation sourceAnimation = PrefabManager.Instance().playerAniObj.GetComponent<Animation>();

        string weaponTypeWmToolsFlag = String.Empty;
        m_weaponType = weaponType;
        switch ((EquipNeedRoleType)weaponType)
        {
            case EquipNeedRoleType.E_KNIFE:
                 weaponTypeWmToolsFlag = "_blade";
                break;
			case EquipNeedRoleType.E_TWOKNIFE:
                weaponTypeWmToolsFlag = "_dswords";
                break;
			case EquipNeedRoleType.E_LONGKNIFE:
                weaponTypeWmToolsFlag = "_axe";
                break;
			case EquipNeedRoleType.E_LONGWEAPON:   //长戟，
                weaponTypeWmToolsFlag = "_pike";
                break;
			case EquipNeedRoleType.E_LONGDISTANCE: //弓箭
                weaponTypeWmToolsFlag = "_bow";
                break;
			case EquipNeedRoleType.E_MAGE: //法师
                weaponTypeWmToolsFlag = "_staff";
                break;
            default:
                Debug.LogError("weaponType is error type = " + weaponType);
                break;
        }

        // i from 0 to 4 maps source clips "attack01" to "attack05" onto "attack1" to "attack5".
        for (int i = 0; i < 5; i++)
        {
            m_animation.AddClip(
                sourceAnimation.GetClip("attack0" + (i + 1).ToString() + weaponTypeWmToolsFlag),
                "attack" + (i + 1).ToString());
        }

        // i from 1 to 4 maps "t01" to "t04" onto "1t" to "4t".
        for (int i = 1; i < 5; i++)
        {
            m_animation.AddClip(
              sourceAnimation.GetClip("t0" + i.ToString() + weaponTypeWmToolsFlag),
              i.ToString() + "t");
        }

        SkillConfigs configs = Game.skillConfigs;
        List<SkillItem> skills = m_data.GetSkillManager().skills;

        // Each skill's clips are found through its editor config ID. A missing config is logged
        // and that skill is skipped, and clips are added only when the source actually holds them.
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i] == null)
                continue;

            int skillID = skills[i].templateID;
            int configID = skills[i].data.editor_config_id;
            Config config = configs.GetConfigByID(configID);
            if (config == null)
            {
                Debuger.LogError("===SkillID = " + skillID);
                continue;
            }
            string skillAniName = config.m_aniName;
            string skillCastAniName = config.m_castAniName;

            if (sourceAnimation.GetClip(skillAniName))
            {
                m_animation.AddClip(sourceAnimation.GetClip(skillAniName), skillAniName);
                m_animation[skillAniName].layer = 2;
            }
            // An empty cast animation name means the skill has no cast clip.
            if ((skillCastAniName != string.Empty) && sourceAnimation.GetClip(skillCastAniName))
            {
                m_animation.AddClip(sourceAnimation.GetClip(skillCastAniName), skillCastAniName);
                m_animation[skillCastAniName].layer = 2;
            }
        }

        if (sourceAnimation.GetClip("skill03"))
        {
            m_animation.AddClip(sourceAnimation.GetClip("skill03"), "skill03");
            m_animation["skill03"].layer = 2;
        }
        // skill11 is slowed only if a skill config loaded it above.
        if (m_animation.GetClip("skill11") != null)
            m_animation["skill11"].speed = 0.67f;

        // Grab clips are added without presence checks, unlike the skill clips. Their speeds and
        // layers are set below, and "grabstart" sits on a lower layer than the grab bodies.
        m_animation.AddClip(sourceAnimation.GetClip("grabstart"), "grabstart");
        m_animation.AddClip(sourceAnimation.GetClip("grab10"), "grab10");
        m_animation.AddClip(sourceAnimation.GetClip("grab10_finish"), "grab10_finish");
        m_animation.AddClip(sourceAnimation.GetClip("grab10_finish2"), "grab10_finish2");

        m_animation.AddClip(sourceAnimation.GetClip("grab11"), "grab11");
        m_animation.AddClip(sourceAnimation.GetClip("grab11_finish"), "grab11_finish");
        m_animation.AddClip(sourceAnimation.GetClip("grab11_finish2"), "grab11_finish2");

        m_animation.AddClip(sourceAnimation.GetClip("grab12"), "grab12");
        m_animation.AddClip(sourceAnimation.GetClip("grab12_finish"), "grab12_finish");
        m_animation.AddClip(sourceAnimation.GetClip("grab12_finish2"), "grab12_finish2");

        m_animation.AddClip(sourceAnimation.GetClip("grab20"), "grab20");
        m_animation.AddClip(sourceAnimation.GetClip("grab20_finish"), "grab20_finish");
        m_animation.AddClip(sourceAnimation.GetClip("grab20_finish2"), "grab20_finish2");

        m_animation.AddClip(sourceAnimation.GetClip("grab21"), "grab21");
        m_animation.AddClip(sourceAnimation.GetClip("grab21_finish"), "grab21_finish");
        m_animation.AddClip(sourceAnimation.GetClip("grab21_finish2"), "grab21_finish2");

        m_animation.AddClip(sourceAnimation.GetClip("grab22"), "grab22");
        m_animation.AddClip(sourceAnimation.GetClip("grab22_finish"), "grab22_finish");
        m_animation.AddClip(sourceAnimation.GetClip("grab22_finish2"), "grab22_finish2");

        m_animation.AddClip(sourceAnimation.GetClip("grab30"), "grab30");
        m_animation.AddClip(sourceAnimation.GetClip("grab30_finish"), "grab30_finish");
        m_animation.AddClip(sourceAnimation.GetClip("grab30_finish2"), "grab30_finish2");

        m_animation.AddClip(sourceAnimation.GetClip("dash_attack"), "dash_attack");

        m_animation["grabstart"].speed = 0.3f;
        m_animation["grab10"].speed = 0.21f;
        m_animation["grab10_finish"].speed = 0.5f;
        m_animation["grab10_finish2"].speed = 0.25f;
        m_animation["grab11"].speed = 0.28f;
        m_animation["grab11_finish"].speed = 0.28f;
        m_animation["grab11_finish2"].speed = 0.25f;
        m_animation["grab12"].speed = 0.2f;
        m_animation["grab12_finish"].speed = 0.28f;
        m_animation["grab12_finish2"].speed = 0.25f;

        m_animation["grab20"].speed = 0.35f;
        m_animation["grab20_finish"].speed = 0.25f;
        m_animation["grab20_finish2"].speed = 0.25f;
        m_animation["grab21"].speed = 0.4f;
        m_animation["grab21_finish"].speed = 0.25f;
        m_animation["grab21_finish2"].speed = 0.20f;
        m_animation["grab22"].speed = 0.22f;
        m_animation["grab22_finish"].speed = 0.25f;
        m_animation["grab22_finish2"].speed = 0.28f;
        m_animation["grab30"].speed = 0.35f;
        m_animation["grab30_finish"].speed = 0.35f;
        m_animation["grab30_finish2"].speed = 0.25f;

        m_animation["dash_attack"].speed = 0.25f;
        m_animation["dash_attack"].layer = 4;


        m_animation["grabstart"].layer = 2;
        m_animation["grab10"].layer = 4;
        m_animation["grab10_finish"].layer = 4;
        m_animation["grab10_finish2"].layer = 4;
        m_animation["grab11"].layer = 4;
        m_animation["grab11_finish"].layer = 4;
        m_animation["grab11_finish2"].layer = 4;
        m_animation["grab12"].layer = 4;
        m_animation["grab12_finish"].layer = 4;
        m_animation["grab12_finish2"].layer = 4;
        m_animation["grab20"].layer = 4;
        m_animation["grab20_finish"].layer = 4;
        m_animation["grab20_finish2"].layer = 4;
        m_animation["grab21"].layer = 4;
        m_animation["grab21_finish"].layer = 4;
        m_animation["grab21_finish2"].layer = 4;
        m_animation["grab22"].layer = 4;
        m_animation["grab22_finish"].layer = 4;
        m_animation["grab22_finish2"].layer = 4;
        m_animation["grab30"].layer = 4;
        m_animation["grab30_finish"].layer = 4;
        m_animation["grab30_finish2"].layer = 4;


        m_animation.AddClip(sourceAnimation.GetClip("run" + weaponTypeWmToolsFlag), "run");
        m_animation.AddClip(sourceAnimation.GetClip("walk" + weaponTypeWmToolsFlag), "walk");
        m_animation.AddClip(sourceAnimation.GetClip("idle" + weaponTypeWmToolsFlag), "idle");
        m_animation.AddClip(sourceAnimation.GetClip("sprint" + weaponTypeWmToolsFlag), "sprint");
        m_animation.AddClip(sourceAnimation.GetClip("dodge"), "dodge");
        m_animation.AddClip(sourceAnimation.GetClip("lose"), "lose");
        m_animation.AddClip(sourceAnimation.GetClip("dead"), "dead");
        m_animation.AddClip(sourceAnimation.GetClip("behitdown"), "behitdown");
        m_animation.AddClip(sourceAnimation.GetClip("behitfly"), "behitfly");
        m_animation.AddClip(sourceAnimation.GetClip("change_in"), "change_in");
        m_animation.AddClip(sourceAnimation.GetClip("change_out"), "change_out");

        // The presence of "skill52_01" alone decides whether both skill52 clips are added.
        if (sourceAnimation.GetClip("skill52_01"))
        {
            m_animation.AddClip(sourceAnimation.GetClip("skill52_01"), "skill52_01");
            m_animation.AddClip(sourceAnimation.GetClip("skill52_02"), "skill52_02");

            m_animation["skill52_01"].layer = 1;
            m_animation["skill52_01"].speed = 2.35f;
            m_animation["skill52_02"].layer = 1;
            m_animation["skill52_02"].speed = 0.25f;
        }
        // "blocked" is added along with "evade" whenever the source has an evade clip.
        if (sourceAnimation.GetClip("evade"))
        {
            m_animation.AddClip(sourceAnimation.GetClip("blocked"), "blocked");
            m_animation.AddClip(sourceAnimation.GetClip("evade"), "evade");
        }

        m_animation["idle"].speed = 0.1f;
        m_animation["walk"].speed = 0.9f;
        m_animation["change_out"].speed = 0.2f;
        m_animation["change_in"].speed = 0.2f;

        m_animation["dodge"].speed = 0.4f;
        m_animation["behitdown"].speed = 0.7f;
        m_animation["dead"].speed = 0.5f;
        m_animation["run"].speed = 0.6f;

		// The indexer returns null for clips that were never added, so these speeds apply only
		// when the skill loaded them.
		if(m_animation["skill58"]!= null)
		{
			m_animation["skill58"].speed = 2.5f;
		}

		if(m_animation["skill59"]!= null)
		{
			m_animation["skill59"].speed = 1.5f;
		}

        m_animation["idle"].layer = 0;
        m_animation["walk"].layer = 0;
        m_animation["run"].layer = 0;

        m_animation["1t"].layer = 1;
        m_animation["2t"].layer = 1;
        m_animation["3t"].layer = 1;
        m_animation["4t"].layer = 1;

        m_animation["attack1"].layer = 1;
        m_animation["attack2"].layer = 1;
        m_animation["attack3"].layer = 1;
        m_animation["attack4"].layer = 1;
        m_animation["attack5"].layer = 1;

        m_animation["change_out"].layer = 3;
        m_animation["change_in"].layer = 3;

        m_animation["behitdown"].layer = 3;

        m_animation["dead"].layer = 4;

        m_animation["dodge"].layer = 2;
        // ClampForever holds the last death frame instead of looping or resetting.
        m_animation["dead"].wrapMode = WrapMode.ClampForever;

        // Runs after every attack clip exists, because it works on the loaded animation state.
        UpdateAttackSpeed();
        return true;
    }

    /// <summary>
    /// Grabs only a hostile unit of type CHAR_TYPE_ENEMY, and only when the grab state may be
    /// entered. curEnemy.Grabed returns -1 to refuse; any other value is the grab animation ID
    /// passed to the state along with the enemy position. SP is charged only if the state change
    /// succeeds, but the camera look-at runs whenever the enemy accepted.
    /// </summary>
    public bool GrabEnemyAtk(Enemy curEnemy)
    {
        bool ret = false;
        if (!CanCurActionStateTransition(enStat.STAT_ACTION_GRABATK)) return ret;
        if (!IsEnemy(curEnemy) || curEnemy.m_unitType != enCharacterType.CHAR_TYPE_ENEMY) 
        {

            return ret;
        }
        int nAniId = curEnemy.Grabed();
        if (nAniId == -1)
        {
            return ret;
        }
        else 
        {
            Dictionary<string,object> dict = new Dictionary<string,object>();
            dict.Add("grab_animation_id",nAniId);
            dict.Add("grab_enemy",curEnemy.transform.position);
            ret = SetCurActionState(enStat.STAT_ACTION_GRABATK,dict);
            if (ret)
            {
                Debug.Log("进入抓取状态  ");
                OnSp(-StaticGlobal_parameter.Instance().getInt(850046, "parameter"));
            }
        }
		CamMove.instance.LookTarget(m_bip01);
        return ret;
        
    }

    /// <summary>
    /// The required SP is the sum of two parameters, while GrabEnemyAtk deducts only the first. For
    /// example, costs of 30 and 20 require 50 SP here but charge 30. Only attack, hit, move, idle
    /// and dodge states qualify.
    /// </summary>
    public bool IsGrabAtkAvailble() 
    {
        bool ret = false;
        enStat curState = m_stateMgr.GetCurActionState();
        float sp = m_data.getCurPro(3);
        int grabCost = StaticGlobal_parameter.Instance().getInt(850046,"parameter") + StaticGlobal_parameter.Instance().getInt(850048,"parameter");
        ret = (curState == enStat.STAT_ACTION_ATK ||
                      curState == enStat.STAT_ACTION_HIT ||
                      curState == enStat.STAT_ACTION_MOVE ||
                      curState == enStat.STAT_ACTION_IDLE ||
                      curState == enStat.STAT_ACTION_DODGE) &&
                      sp >= grabCost;
        return ret;
    }

    public void SetCutsceneState()
    {
        m_stateMgr.SetCurControlState(enStat.STAT_CONTROL_CUTSCENES);
    }

    public void SetUserState()
    {
        m_stateMgr.SetCurControlState(enStat.STAT_CONTROL_USER);
    }

    public void JustDoAtk0()
    {
        JustDoAtk(0);
    }

    public void JustDoAtk2()
    {
        JustDoAtk(2);
    }

    public void JustDoAtk3()
    {
        JustDoAtk(3);
    }

    /// <summary>
    /// Attack collision and movement during the attack are turned off before entering the attack
    /// state with the given combo index; the numbered wrappers above pass fixed indices.
    /// </summary>
    public void JustDoAtk(int idx)
    {
        SetAtkCollision(false);
        normalAtkEnableMove = false;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("normal_atk_idx", idx);
        SetCurActionState(enStat.STAT_ACTION_ATK, dict);
    }

    //pve 玩家翻滚吸收一个弹 生存技
    public void RollAway()
    {
        // Performs the evade rather than a roll.
        MakeEvade();
    }

    /// <summary>
    /// Rolls directly away from m_target on the ground plane with dodge force 130; m_target must be
    /// set.
    /// </summary>
    private void MakeRoll()
    {
        Vector3 dir = GetCurPos() - m_target.GetCurPos();
        dir.y = 0;
        SetCurDir(dir.normalized);
        dodgeForce = 130;
        SetCurActionState(enStat.STAT_ACTION_DODGE, null, true);
    }

    /// <summary>
    /// Rolls toward the hero's right with a forward z bias. A right vector of (1,0,0) becomes
    /// (1,0,0.5), which normalizes to about (0.894,0,0.447).
    /// </summary>
    private void MakeRollRight()
    {
        Vector3 dir = myTransform.right;
        dir.z += 0.5f;
        dir.y = 0;
        SetCurDir(dir.normalized);
        dodgeForce = 250;
        SetCurActionState(enStat.STAT_ACTION_DODGE, null, true);
    }

    /// <summary>
    /// Plays the "evade" clip, pushes the body away from m_target with force 140, and turns to face
    /// the target.
    /// </summary>
    private void MakeEvade()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("name", "evade");
        SetCurActionState(enStat.STAT_ACTION_COMMONANI, param, true);

        Vector3 dir = GetCurPos() - m_target.GetCurPos();
        dir.y = 0;
        dir.Normalize();
        m_rigidbody.AddForce(dir * 140);
        SetAtkCollision(false);
        SetCurDir(-dir);
        SetCurRotation(Quaternion.LookRotation(-dir));
    }

    /// <summary>
    /// Each numbered variant stores a grab style on the target before the shared grab.
    /// </summary>
    public void GrabTarget0()
    {
        m_target.myGrabstyleDefalt = 0;
        GrabTarget();
    }

    public void GrabTarget1()
    {
        m_target.myGrabstyleDefalt = 1;
        GrabTarget();
    }

    public void GrabTarget2()
    {
        m_target.myGrabstyleDefalt = 2;
        GrabTarget();
    }

    /// <summary>
    /// Faces the target on the ground plane and lunges with force 300 instead of DoGrab's default
    /// 200, then clears bNeedAddHpAfterGrab.
    /// </summary>
    public void GrabTarget()
    {
        SetAtkCollision(true);
        Vector3 dir = m_target.GetCurPos() - GetCurPos();
        dir.y = 0;
        Quaternion targetRotation = Quaternion.LookRotation(dir);
        SetCurRotation(targetRotation);
        DoGrab(dir.normalized, 300);
        bNeedAddHpAfterGrab = false;
    }

    public void ThrowBlade()
    {
        SetCurActionState(enStat.STAT_ACTION_IDLE);
        // Sets ClampForever on the clip object itself, so later plays of "attack5" also hold their
        // last frame.
        m_animation.GetClip("attack5").wrapMode = WrapMode.ClampForever;
        PlayAnimationByName("attack5", false);
    }

    /// <summary>
    /// Places a "split" effect at the hero's ground-level position with a random yaw of 0 to 359
    /// degrees. When a target exists, the effect is shifted 0.1 along the hero's right.
    /// </summary>
    public void ShowBladeBlood()
    {
        Vector3 index = GetCurPos();
        Vector3 effectFixOffset = Vector3.zero;
        if (target != null)
        {
            effectFixOffset = myTransform.right;
        }
        Transform resBlood = PrefabManager.Instance().Spawn("split");
        if (resBlood != null)
        {
            index[1] = 0;
            Ef_split1 card = resBlood.GetComponent<Ef_split1>();
            if (card != null)
            {
                card.Show();
            }
            resBlood.position = (index + (effectFixOffset * 0.1f));
            resBlood.rotation = Quaternion.Euler(Vector3.up * (float)UnityEngine.Random.Range(0, 360));

        }
    }

    public void PlayRunAction()
    {
        PlayAnimationByName("run", false);
    }

    public void PlayIdleAction()
    {
        PlayAnimationByName("idle", false);
    }

    /// <summary>
    /// Restores normal time first, then enters the super sprint state, heading toward target; the
    /// state is set through Game.myPlayer.
    /// </summary>
    public void UseSuperSprintAtk()
    {
        GameCtrl.RecoverTimeScale();
        Vector3 enemyPos = target.GetCurPos();
        Vector3 myPos = this.GetCurPos();
        Vector3 dir = Vector3.Normalize(enemyPos - myPos);
        dir.y = 0;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("dir", dir);
        Game.myPlayer.SetCurActionState(enStat.STAT_ACTION_SUPERSPRINT, dict);
        if (CutsceneManager.instance)
        {
            CutsceneManager.instance.SetBossEnableOnDead(true);
        }
    }

    public void SetSearchNearCollider(bool b)
    {
        m_searchNearCollider.enabled = b;
    }

    /// <summary>
    /// Skipped entirely while the guide module is 0. With m_dash_time at 1.5, the wing effect
    /// appears after about 1.5 s of continuous movement, and the m_canDashAttack check keeps it
    /// from spawning again on the frames after.
    /// </summary>
    public void CheckDashAttack()
    {
        if (MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 0)
        {
            return;
        }
        enStat state = GetCurActionState();
        if (state != enStat.STAT_ACTION_MOVE)
        {
            m_dashAttackTime = 0;
            m_canDashAttack = false;
            PrefabManager.Instance().Despawn(m_dashWing);
        }
        else
        {
            m_dashAttackTime += Time.deltaTime;

            if (m_dashAttackTime > m_dash_time && !m_canDashAttack)
            {
                m_canDashAttack = true;
                m_dashWing = PrefabManager.Instance().Spawn("dash_wing");
                Ef_base effectScript = m_dashWing.GetComponent<Ef_base>();
                effectScript.m_user = this.myTransform;

            }
        }
    }

    /// <summary>
    /// Turns toward target on a 0.01 s repeat until CancelFollow is called. Each call lerps by
    /// Time.deltaTime * 4, so at 60 fps that is about 0.067 of the remaining angle.
    /// </summary>
    public void FollowTarget()
    {
        InvokeRepeating("InvokeFollow", 0f, 0.01f);
    }

    void InvokeFollow()
    {
        Vector3 dir = Vector3.Normalize(target.GetCurPos() - GetCurPos());
        Quaternion targetRotation = Quaternion.LookRotation(dir);
        SetCurRotation(Quaternion.Lerp(GetCurRotation(), targetRotation, Time.deltaTime * 4));
    }

    public void CancelFollow()
    {
        CancelInvoke("InvokeFollow");
    }

    //统计角色被击退的次数
    public int hitBackCount
    {
        private set;
        get;
    }

    //统计角色复活的次数
    public int reviveCount
    {
        private set;
        get;
    }
    //统计 漫才相关的信息 
    public int sliderKillEnemyCount
    {
        private set;
        get;
    }

    #region 滑屏杀敌 滑屏杀敌时使用的数据
    public void AddSliderKill()
    {
        sliderKillEnemyCount++;
    }
    #endregion
    // 技能入口
    public override bool OnSkill(int skillId)
    {
        bool ret = base.OnSkill(skillId);
        if (ret == false)
        {
            return false;
        }

        SkillItem skill = GetSkillBySkillId(skillId);
        if (skill == null)
        {
            return false;
        }

        int camera = skill.data.camera;
        if (skillId == 400301)
        {
            m_camScript.ZoomIn(20, 37);
        }
        isEnterSkill = true;
        if (LevelFlowCtrl.instance.canUseTimeScale)
        {
            if (skillId == 400401)
            {
                GameCtrl.SetTimeScale(0.3f);
            }
            else
            {
                GameCtrl.SetTimeScale(0.2f);
            }


        }
        m_scriptSkill.SetArrow(true, skill.data.range_type, skillId);
        HeroSounds.Instance.SkillWhoopSound(this);

        return true;
    }

    // 取消技能入口
    public override void OnCancelSkill()
    {
        // The arrow is hidden every time. If the game is paused or time scaling is not allowed,
        // the flag stays set, so a later cancel can still restore time.
        m_scriptSkill.SetArrow(false, 0, 0);
        if (isEnterSkill)
        {
            if (!GameCtrl.isPause && LevelFlowCtrl.instance.canUseTimeScale)
            {
                GameCtrl.RecoverTimeScale();
                isEnterSkill = false;
            }
        }

        base.OnCancelSkill();

    }


	public override bool OnSp (int sp)
	{
     
		return base.OnSp (sp);


	}
	/// <summary>
	/// While guide module 0 runs and HP is below 100, hits are swallowed with no damage. Buff state
	/// 142 diverts hp * percent + num to the living general: hp 200, percent 0.3 and num 10 send 70
	/// there and leave 130. The general takes it only outside PVP, but the hero's share is reduced
	/// in both cases. This method always returns true.
	/// </summary>
	public override bool OnHit(int hp, enHitType type, Character attacker /* = null */,  bool isSkill /* = false */)
	{
        if (MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 0
            && m_data.getCurPro((int)NewHeroProperty.PRO_HP) < 100)
        {
            return true;
        }
		bool success = true;

        if (Game.myGeneral != null && !Game.myGeneral.IsDead())
        {
            if (Game.myGeneral != null && m_data.HasBuffState(142))
            {
                BufferParams param = m_data.getStateParam(142);
                int generalHitHp = (int)(hp * param.percent + (int)param.num);
                hp -= generalHitHp;
                if (!LevelData.IsPVPMode)
                {
                    Game.myGeneral.OnHitWithoutPVPDmg(generalHitHp, enHitType.HIT_TYPE_NONE, attacker);
                }
            }
        }


		if (LevelData.IsPVPMode && attacker is Player) //pvp模式下玩家伤害受伙伴攻击力影响
		{  
			// Only a Player attacker carries heroData, so other attackers skip this rule.
			int AtkAddition = (attacker as Player).heroData.GetPvpAtk (); //伙伴将提高伤害
			int AtkSubtract = heroData.GetPvpAtk (); //主角降低伤害
		
			// Only a positive difference is added: attacker 50 against own 30 adds 20, and a lower
			// attacker value changes nothing.
			if (AtkAddition > AtkSubtract) 
			{
				hp = hp + AtkAddition - AtkSubtract;
			}			
		}

		if (EnableHurt && !invincible)
		{
			bool result = base.OnHit(hp,type,attacker,isSkill);
		}

       // Outside PVP, any hit with damage left makes the general switch target to the attacker.
       if (!LevelData.IsPVPMode && Game.myGeneral != null && hp > 0)
            Game.myGeneral.ChangeTarget(attacker, false);
		
		// A dodge-type hit plays "evade" and pushes the body away from the attacker with force
		// 140; this needs a non-null attacker.
		if (type == enHitType.HIT_TYPE_DODGE)
		{
			Dictionary<string,object> param = new Dictionary<string,object>();
			param.Add("name","evade");
			m_stateMgr.SetCurActionState(enStat.STAT_ACTION_COMMONANI,param);
			Vector3 dir = GetCurPos() - attacker.GetCurPos();
			dir.y = 0;
			dir.Normalize();
			m_rigidbody.AddForce(dir * 140);
			SetCurRotation(Quaternion.LookRotation(-dir));
			
		}

		return success;
	}

    /// <summary>
    /// Combo rage is reset on every death. With buff state 144, the revive HP becomes maxHp *
    /// percent + num (for example 1000 * 0.5 + 0 = 500), buffs are cleared and OnRevive follows
    /// after 2 s. Otherwise the revive prompt shows after 2 s and the failure is reported.
    /// SuperModeEnd runs last, after the buffs have already been removed.
    /// </summary>
    public override bool OnDead()
    {
        base.OnDead();
        ComboCtrl.instance.Reset();

        if (m_data.HasBuffState(144))
        {
            float maxHp = m_data.getMaxPro((int)NewHeroProperty.PRO_HP);
            if (m_data.HasBuffState(144)) {
                BufferParams param = m_data.getStateParam(144);
                maxHp = (int)(maxHp * param.percent + (int)param.num);

                RemoveAllBuffer();
                m_reviveHP = maxHp;
            }
            Invoke("OnRevive", 2f);
        }
        else
        {
            Invoke("ShowTipRevive", 2f);
            AndroidScript.instance.onMissionFailed(LevelData.curDungeonId.ToString(), "玩家死亡");
            RemoveAllBuffer();
        }
        SuperModeEnd();
        return true;
       
    }
    void ShowTipRevive()
    {
        UIBattleManager.instance.ShowTipRevive();
    }
    /// <summary>
    /// Enters the revive state playing "change_in" at the current position. HP is set to m_reviveHP
    /// when it is positive and to max HP otherwise. m_reviveHP is then zeroed so the next revive
    /// defaults to full HP. AI restarts only if AI control is active.
    /// </summary>
    public override void OnRevive()
    {
        reviveCount++;
        if (!m_bDead) return;
        m_bDead = false;

        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("pos", Game.myPlayer.GetCurPos());
            dict.Add("aniName", "change_in");
            m_stateMgr.SetCurActionState(enStat.STAT_ACTION_REVIVE, dict);
        }

        float maxHp = m_data.getMaxPro((int)NewHeroProperty.PRO_HP);
        if (m_reviveHP>0)
        {
            SetToProp(NewHeroProperty.PRO_HP, m_reviveHP, true, true);
        }
        else
        {
            SetToProp(NewHeroProperty.PRO_HP, maxHp, true, true);
        }
        m_reviveHP = 0;
        SetShadow();
        base.OnRevive();

        if (eventOnRevive != null)
        {
            eventOnRevive();
        }

        if (m_stateMgr.GetCurControlState() == enStat.STAT_CONTROL_AI)
        {
            StartAI();
        }
        
      
    }

	/// <summary>
	/// Effects spawn at the hero's x and z, at model height, and are parented so they follow the
	/// hero. Unknown types return before any parenting.
	/// </summary>
	public override void GetDropItem(int itemType, int itemId, int itemNum)
	{
		Transform effectTrans = null;
		Vector3 target;
		target=new Vector3();
		target=m_transform.position;
		target[1]=GetModHeight();
		LevelDataManager levelCtrl= LevelDataManager.instance;		


        switch(itemType)
        {///itemtye item_table.D_hptype 物品类型
            // The heal effect spawns even when the hero is dead, but the heal itself is skipped.
            // It is a tenth of max HP with integer division, so 1234 gives 123. Buff state 137
            // scales it: percent 0.5 and num 5 give 123 * 1.5 + 5 = 189.5, truncated to 189.
            case 0:
				effectTrans = PrefabManager.Instance().Spawn("ef_other_jiaxue_01", target, Quaternion.identity);
                if (m_bDead) {
                    break;
                }

                {

                    int maxHp = (int)m_data.getMaxPro((int)NewHeroProperty.PRO_HP);
                    int addHp = (maxHp / 10);

                    if (m_data.HasBuffState(137)) {
                        BufferParams param = m_data.getStateParam(137);
                        addHp = (int)(addHp * (1 + param.percent) + (int)param.num);
                    }
                    
                    OnHp(addHp);
                }
                break;
            case 1:
				effectTrans = PrefabManager.Instance().Spawn("ef_other_jinbi_01",target, Quaternion.identity);
                break;
            case 2:
				effectTrans = PrefabManager.Instance().Spawn("ef_other_gouyu_01",target, Quaternion.identity);
                break;
            case 3:
				effectTrans = PrefabManager.Instance().Spawn("ef_other_xiangzi_01",target, Quaternion.identity);
                break;
            case 4:
				effectTrans = PrefabManager.Instance().Spawn("ef_other_xiangzi_01",target, Quaternion.identity);
                break;
            case 5:
				effectTrans = PrefabManager.Instance().Spawn("ef_other_xiangzi_01",target, Quaternion.identity);
                break;
            case 6:
				effectTrans = PrefabManager.Instance().Spawn("ef_other_xiangzi_01",target, Quaternion.identity);
                break;
            // Type 7 adds a skill stone and spawns no effect.
            case 7:
                SkillCtrl.instance.AddStone(1);
                break;
            default:
                return;
        }
		if (effectTrans!=null) {
			effectTrans.parent=m_transform;
			effectTrans.gameObject.SetActiveSafe(true);
		}
	}

    #region ENDLESS 模式下处理的事情	
    /// <summary>
    /// Clears any exit point left over before listening for exit refreshes.
    /// </summary>
    private void RegistLevelCtrlEvent()
    {
        LevelFlowCtrl.instance.eventRefreshAction += NotifyExitOpen;
        exitTransform = null;
    }
    /// <summary>
    /// Index 2 fetches the Endless exit point; any other index clears it.
    /// </summary>
    public void NotifyExitOpen(int index)
    {

        if (index == 2)
        {
            exitTransform = LevelFlowCtrl.instance.GetEndLessGoPoint();
            return;
        }
        exitTransform = null;


    }

    #endregion
    #region 宠物设置

    void LoadPet()
    {
          // Only VIP level 3 or higher gets a pet.
          if (UserData.instance.vipLevel >= 3)
          {
              Transform pet = PrefabManager.Instance().Spawn("pet_eagle");
              m_pet = pet.GetComponent<Pet_eagle>();
              m_pet.Init();
          }
    }

    /// <summary>
    /// The pet's data is released before it is despawned. Nulling it stops pickup polling in
    /// UpdateCheckDropItems.
    /// </summary>
    public void ReleasePet()
    {
        if (m_pet != null)
        {
            m_pet.ReleaseData();
            PrefabManager.Instance().Despawn(m_pet.transform);
            m_pet = null;
        }
    }

    public void UpdateCheckDropItems()
    {
        if (m_pet == null)
            return;

        checkTick--;
        if (checkTick < 0) {
            checkTick = 60;
            CheckDropItems();
        }
    }
    /// <summary>
    /// Walks the drop dictionary's keys and stops at the first item the pet accepts, so at most one
    /// pickup starts per check.
    /// </summary>
    public void CheckDropItems()
    {
        Dictionary<ItemBox, bool> itemDict = DropItemManager.instance.GetItemDict();
        using (Dictionary<ItemBox, bool>.Enumerator enumerator = itemDict.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                ItemBox itemBox = enumerator.Current.Key;
                if (CheckDropItemForPet(itemBox.transform, itemBox.myType))
                    break;
            }
        }
    }

    /// <summary>
    /// An HP drop is valid only if a plain tenth of max HP fits. Current 950 of 1000 plus 100 gives
    /// 1050, so it is rejected. The buff 137 bonus used in GetDropItem is not counted. Stones need
    /// room in SkillCtrl, and other types always pass. A hidden pet is shown before it is asked to
    /// fetch.
    /// </summary>
    public bool CheckDropItemForPet(Transform dropItem,int itemType)
    {
         bool isValid = false;
         switch (itemType)
         {//itemtye item_table.D_hptype 物品类型
             case 0:
                 float curHp = m_data.getCurPro((int)NewHeroProperty.PRO_HP);
                 float maxHp = m_data.getMaxPro((int)NewHeroProperty.PRO_HP);
                 float addHp = maxHp / 10;
                 isValid = (curHp + addHp <= maxHp);
                 break;
             case 7:
                 isValid = !SkillCtrl.instance.IsFull();
                 break;
             default:
                 isValid = true;
                 break;
         }

         if (isValid)
         {
             if (m_pet.IsHide())
             {
                 m_pet.Show();
             }
             return m_pet.GetItem(dropItem);
         }
         return false;
    }
    #endregion
    #region 抓取

    /// <summary>
    /// dragDir is used both as the facing and as the direction scaled by nForce. All clips stop
    /// before "grabstart" plays. GrabStart and grabTimeCount start the sequence that Update and
    /// UpdateGrabTransform follow.
    /// </summary>
    public void DoGrab(Vector3 dragDir, int nForce=200)
    {
        SetGrabColliderEnabled(true);
        HeroSounds.Instance.SkillStart(this);
        m_animation.Stop();
        m_transform.forward = dragDir;
        PlayAnimationByName("grabstart", false);
        AddRigidBodyForce(dragDir * nForce);
        GrabStart = true;
        grabTimeCount = 0;

        SetAtkCollision(false);
    }
    /// <summary>
    /// Each call lerps from the current position toward the victim's ground point, with t equal to
    /// the seconds since DoGrab. Because the start point moves too, the pull closes in faster than
    /// linear, and Lerp clamps once t reaches 1. The hero faces opposite the flattened lookat.
    /// </summary>
    public void UpdateGrabTransform(Vector3 monpos, Vector3 lookat)
    {
        monpos.y = 0;
        grabTimeCount += Time.deltaTime;

        SetCurPos(Vector3.Lerp(this.transform.position, monpos, grabTimeCount));
        m_transform.forward = -new Vector3(lookat.x, 0, lookat.z);
    }

    #endregion

    /// <summary>
    /// Counts every entry into the hit action state after the base handling.
    /// </summary>
    public override void OnStateChange(enStat state, Dictionary<string, object> dict)
    {
        base.OnStateChange(state, dict);
        if (state == enStat.STAT_ACTION_HIT)
        {
            hitBackCount++;
        }
    }



    /// <summary>
    /// Eases the yaw toward the given angle. At 60 fps with the default speed of 40, each call
    /// covers about 0.67 of the remaining turn, and Lerp clamps factors above 1.
    /// </summary>
    public void SetDirByAngle(float angle,float rotateSpeed =40)
    {
        Quaternion targetRotation = Quaternion.Euler(new Vector3(0, angle, 0));
        SetCurRotation(Quaternion.Lerp(GetCurRotation(), targetRotation, Time.deltaTime * rotateSpeed));

    }

    /// <summary>
    /// Signature for eventOnRevive handlers.
    /// </summary>
    public delegate void DelOnRevive();
}
