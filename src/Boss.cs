/*
 * A boss enemy built on Enemy, using BossData for its stats, skills and animation names. Hit
 * points drive the boss through up to TRANSFORMATION_COUNT transformation steps. Each step can
 * swap to a death model, switch into an avatar action state or hand a change to EnemyCtrl. Death
 * is staged: OnDead sets the dead state, waits for the dead animation's length, then
 * DoEffectAndEvent notifies EnemyCtrl, schedules any change-back and hides the body. The boss
 * whose template ID equals PROLOGUE_BOSS_ID also rises from below ground on spawn and can defer
 * its first death to a cutscene.
 */
using UnityEngine;
using System.Collections.Generic;


public class Boss : Enemy
{
    public bool isAvatar { get; set; }

    private const int PROLOGUE_BOSS_ID = 340200;

    private const int TRANSFORMATION_COUNT = 3;

    /// <summary>
    /// One flag per transformation step, set once that step has fired. Init refills it with
    /// TRANSFORMATION_COUNT false entries, and CheckTransformation indexes it directly.
    /// </summary>
    private List<bool> m_bTransformation = new List<bool>();

    /// <summary>
    /// When false, OnDead returns false right away, so the boss cannot die.
    /// </summary>
    public bool bEnableOnDead = true;

    protected override void Awake()
    {
        base.Awake();
        isAvatar = false;
        // Set after base.Awake so this width replaces whatever the base class assigned.
        HP_BAR_W = 0.15f;
    }

    public override void InitComponent()
    {
        m_scriptSkill = gameObject.AddComponent<BossSkill>();

        m_rigidbody = rigidbody;
        m_animation = animation;
        UpdateModelHeight();

        // Models use one of two skeleton root names, so "Bip01" is tried first and "Bone_pelvis"
        // is the fallback; m_bip01 stays null if neither exists.
        m_bip01 = m_transform.Find("Bip01");
        if (m_bip01 == null)
        {
            m_bip01 = m_transform.Find("Bone_pelvis");
        }
    }

    protected override void InitEnemyAwake()
    {
        m_data = new BossData();
        m_data.InitBuffController(this);

        m_unitType = enCharacterType.CHAR_TYPE_BOSS;
    }

    protected override void Start()
    {
        m_scriptSkill.SetSkillArrow();
        // Adopts myModel as the model only when none has been set yet, so a model assigned earlier
        // is kept.
        if (myModel != null && m_model == null)
        {
            m_model = myModel;
        }
    }


    public override void ShowHpBar()
    {
        base.ShowHpBar();
        if (script_hpbar != null)
        {
            script_hpbar.AddBossIcon();
        }
    }

    /// <summary>
    /// Expects parm[1] to be a Vector3 whenever parm holds more than two entries, because the cast
    /// is unchecked. A List&lt;LevelWayPoint&gt; in parm[2] turns on patrolling.
    /// </summary>
    public override void Init(object[] parm = null)
    {
        if (parm != null && parm.Length > 2)
        {
            if (parm[2] is List<LevelWayPoint>)
            {
                bNeedPatrol = true;
            }
            // A zero position means the caller gave no spawn point, so the boss's current
            // transform position is used.
            Vector3 bossPos = (Vector3)parm[1];
            if (bossPos == Vector3.zero)
                parm[1] = this.transform.position;
        }

        // Runs before base.Init, so the patrol AI is the one the base class picks up. bNeedPatrol
        // may also already be true from outside.
        if (bNeedPatrol)
            SetAIRes(AIPrefab.Get.patrolBossAI);

        base.Init(parm);

        // Every Init re-arms all transformation steps, so a reused boss can transform again.
        m_bTransformation.Clear();
        for (int i = 0; i < TRANSFORMATION_COUNT; ++i)
        {
            m_bTransformation.Add(false);
        }

        //自动还原
        bNeedChangeBack = false;

        // Starts the prologue boss m_height below its origin; ShowStartDongzhuo tweens it back up
        // to m_originPos.
        if (m_TemplateID == PROLOGUE_BOSS_ID)  //序章BOSS
        {
            
            Vector3 pos = m_originPos;
            pos.y -= m_height;
            SetCurPos(pos);
        }
        bStrikeBack = false;
    }

    //对数据完全初始化
    public override bool setTemplateID(int templateID)
    {
        // Always returns true once the data has been parsed.
        bool ok = false;

        m_TemplateID = templateID;
        m_data.parseData(m_TemplateID);

        // Must follow parseData, because the animation speeds are read from m_data.
        InitAnimSpeed();

        if (templateID == PROLOGUE_BOSS_ID)
        {

            CutsceneManager cutMgr = CutsceneManager.instance;
            if (cutMgr)
            {
                cutMgr.SetBoss(this);
            }
        }

        ok = true;


        return ok;
    }

    /// <summary>
    /// Each trigger contact counts as a hit unless CanBeAtk says the boss can't be attacked right
    /// now.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (!CanBeAtk()) return;
        ProcessHit(other.transform);
    }



    /// <summary>
    /// The base result says whether the boss is still alive, and that decides which transformation
    /// steps may fire.
    /// </summary>
    public override bool OnHp(int hp)
    {
        bool alive = base.OnHp(hp);

        CheckHp(alive);

        return alive;
    }

    private void CheckHp(bool isAlive)
    {
		m_data.GetAIStepID();
        CheckTransformation(isAlive);
    }

    /// <summary>
    /// While the death model is in use, every animation lookup returns an empty name.
    /// </summary>
    public override string GetAnimName(string animKey)
    {
        if (bNeedDeadModel)
        {
            return string.Empty;
        }
        return m_data.GetAnimName(animKey);
    }
    /// <summary>
    /// Returns false when the boss should not be treated as dead: either death is disabled, or the
    /// prologue cutscene runs first.
    /// </summary>
    public override bool OnDead()
    {
        if (!bEnableOnDead)
            return false;

        // The cutscene event is cleared after it fires, so the next OnDead call takes the normal
        // death path.
        if (m_TemplateID == PROLOGUE_BOSS_ID && eventPlayCutSceneBeforeDead != null)  //序章董卓死亡前动画播放
        {
            eventPlayCutSceneBeforeDead();
            EndAI(false);

            SetCurActionState(enStat.STAT_ACTION_IDLE);
            eventPlayCutSceneBeforeDead = null;
            return false;
        }

        BossSounds.Instance.PlayDieSound(this);
        m_bDead = true;

        // When the cutscene owns the dead event, it is left for CallDeadEvent. Otherwise it fires
        // here at most once, since it is nulled afterwards.
        if (!bCallDeadEventByCutScene)
        {
            if (eventDead != null)
            {
                eventDead(this);
                eventDead = null;
            }
        }

        SetCurActionState(enStat.STAT_ACTION_DEAD);
        string dname = GetAnimName("dead");
        float d = GetAnimationTime(dname);

        // The effects wait for the dead animation's length; with an empty animation name that
        // length comes from GetAnimationTime on "".
        Invoke("DoEffectAndEvent", d);

        // Turns the collider off so OnTriggerEnter stops registering hits on the corpse.
        SetColliderEnable(false);

        return true;
    }

    /// <summary>
    /// Runs after the dead animation. The order is: avatar notice, change-back scheduling, then
    /// PlayDeadEffect, which hides the boss.
    /// </summary>
    private void DoEffectAndEvent()
    {
        if (isAvatar)
        {
            EnemyCtrl.instance.BossAvatarDead(this);
        }
        TriggerDeadEvent();
        PlayDeadEffect();
    }

    public bool bNeedDeadModel { get; set; }

    public override void PlayDeadEffect()
    {
        if (isAvatar)
        {
            Transform t = PrefabManager.Instance().Spawn("skill_menghuo3");
            t.position = GetCurPos();
        }
        else
        {
            string dName = GetAnimName("dead");
            // The spawned death model stands in for the body when the resolved dead animation is
            // missing or a death transformation has forced it.
            if (!HasAnimation(dName) || bNeedDeadModel)//释放动画 没有检测到
            {
                //播放添加的死亡模型
                PlayDeadModel();
            }
        }
        Hide();
    }

    public void TriggerDeadEvent()
    {
        if (bNeedChangeBack)
        {
            string dName = GetAnimName("dead");
            float d = GetAnimationTime(dName);
            // The change-back starts at 80% of the dead animation, before it ends. For example, a
            // 2 s animation gives 1.6 s. The flag is cleared, so this is scheduled only once.
            Invoke("BossChangeBack", d * 0.8f);
            bNeedChangeBack = false;
        }
    }

    private void BossChangeBack()
    {
        EnemyCtrl.instance.BossChangeBack();
    }

    public override SkillItem GetCanUseSkill()
    {
        return m_data.GetCanUseSkill();
    }

    public override Transform GetMod()
    {
        return m_model;
    }

    /// <summary>
    /// Walk and run share one move speed. The last four clips get fixed speeds instead of values
    /// from m_data.
    /// </summary>
    private void InitAnimSpeed()
    {

        SetAnimationSpeed("walk", m_data.GetAnimSpeed("speed_move"));
        SetAnimationSpeed("run", m_data.GetAnimSpeed("speed_move"));

        SetAnimationSpeed("skill01", m_data.GetAnimSpeed("speed_b_attack1"));
        SetAnimationSpeed("skill02", m_data.GetAnimSpeed("speed_b_attack2"));
        SetAnimationSpeed("skill03", m_data.GetAnimSpeed("speed_b_attack3"));

        SetAnimationSpeed("stand", m_data.GetAnimSpeed("speed_idle"));

        SetAnimationSpeed("b_down", m_data.GetAnimSpeed("speed_down"));

        //汉升死灵
        SetAnimationSpeed("junwui_appear", 0.2f);
        SetAnimationSpeed("junwui_attack", 0.3f);
        SetAnimationSpeed("junwui_idle", 0.2f);
        SetAnimationSpeed("junwui_finish", 0.2f);
    }

    public override Vector3 SkillDefaultWarningDir(int skillId)
    {
        return touchPos;
    }

    /// <summary>
    /// Only the first step that hasn't fired yet is examined per HP change; the break stops the
    /// loop there. Later steps wait until that step fires.
    /// </summary>
    private void CheckTransformation(bool isAlive)
    {
        float curHp = m_data.getCurPro((int)enProperty.PRO_HP);
        float maxHp = m_data.getMaxHP();

        // Truncates toward zero. With 299 of 1000 HP, 29.9 becomes 29, so a step threshold of 29
        // fires.
        int hpPercent = (int)((curHp / maxHp) * 100.0f);

        // Type 1 fires only on death, whatever its HP threshold. Other types fire once the
        // percentage falls to the step's threshold.
        for (int i = 0; i < TRANSFORMATION_COUNT; i++)
        {
            if (!m_bTransformation[i])
            {
                int leftHpPercent = m_data.GetTransformationStepHp(i);
                int transID = m_data.GetTransformationStepID(i);
                int transType = m_data.GetTransformationType();

                if (transType == 1)  //死亡变身
                {
                    if (!isAlive)
                    {
                        Transformation(i, transType, transID, (int)curHp);
                    }
                }
                else
                {
                    if (hpPercent <= leftHpPercent)
                    {
                        Transformation(i, transType, transID, (int)curHp);
                    }
                }
                break;
            }
        }
    }

    #region 变身相关
    /// <summary>
    /// The step is marked done even when transID is 0 or the type is unhandled, so the loop moves
    /// on to the next step.
    /// </summary>
    private void Transformation(int idx, int transType, int transID,  int curHp)
    {
        m_bTransformation[idx] = true;

        if (transID != 0)
        {
            switch (transType)
            {
                // Type 1 makes GetAnimName return empty from now on and shows the death model.
                case 1:
                    bNeedDeadModel = true;
                    EnemyCtrl.instance.BossDeadTransformation(this,transID);
                    break;
                case 2:
                    if (curHp > 0)
                    {
                        Dictionary<string, object> dic = new Dictionary<string, object>();
                        dic.Add("avatar_id", transID);
                        SetCurActionState(enStat.STAT_ACTION_AVATAR, dic);
                    }
                    break;
                // Types 2 and 3 need the boss alive. Type 3 is skipped in Endless and Arcade
                // levels.
                case 3:
                    if (curHp > 0)
                    {
                        if (LevelData.levelType != GlobalDef.LevelType.Endless
                            && LevelData.levelType != GlobalDef.LevelType.Arcade)
                        {
                            EnemyCtrl.instance.BossChangeBegin(this, transID);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }


    /// <summary>
    /// Keeps only the first material and appends the hit-tip material as a second one. A pending
    /// "OnResetHitColor" invoke is cancelled.
    /// </summary>
    public void AddFlashMaterial()
    {
        if (render)
        {
            Material mat = AnimPrefab.instance.matEnemyUnderATKTip;
            mat.color = Color.white;

            List<Material> materials = new List<Material>();
            materials.Add(render.materials[0]);
            materials.Add(mat);

            render.materials = materials.ToArray();
            CancelInvoke("OnResetHitColor");
        }
    }

    /// <summary>
    /// Drops whatever material is last, so it expects AddFlashMaterial to have run first.
    /// </summary>
    public void RemoveFlashMaterial()
    {
        if (render)
        {
            List<Material> materials = new List<Material>(render.materials);
            materials.RemoveAt(materials.Count - 1);
            render.materials = materials.ToArray();
        }
    }

    public void SetColliderEnable(bool bEnabled)
    {
        this.collider.enabled = bEnabled;
    }

    public bool bNeedChangeBack { get; set; }

    #endregion

    EventDelegate.Callback finishBornAnimCb = null;
    /// <summary>
    /// finishCb is kept in a field and called by FinishBornAnim, even on the prologue path.
    /// </summary>
    public override void ShowBornAnim(EventDelegate.Callback finishCb)
    {
        finishBornAnimCb = finishCb;

        if (m_TemplateID == PROLOGUE_BOSS_ID) //序章
        {
            ShowStartDongzhuo();
            return;
        }


        //播放登场动画
        string bName = GetAnimName("appear");
        // The appear animation's returned length sets when FinishBornAnim fires.
        float d = PlayAnimationByName(bName, false);
        Invoke("FinishBornAnim", d);
    }

    /// <summary>
    /// Hides the HP bar, spawns the appear effect, faces the player if there is one, then rises
    /// from m_height below the origin.
    /// </summary>
    private void ShowStartDongzhuo()
    {
        DisableHpBar();
        Transform t = PrefabManager.Instance().Spawn("BOSS_xiewu");
        t.position = GetCurPos();
        //播放登场动画
        float d = PlayAnimationByName("born", false);

        // The born animation's length is replaced by a fixed 3 seconds. Both the finish callback
        // and the rise tween use this value.
        d = 3;

        Invoke("FinishBornAnim", d);

        MyPlayer player = Game.myPlayer;
        if (player)
        {
            m_transform.LookAt(player.myTransform);
        }

        Vector3 pos = m_originPos;
        pos.y -= m_height;
        SetCurPos(pos);

        TweenPosition.Begin(m_gameObject, d, m_originPos);

    }

    private void FinishBornAnim()
    {
        if (finishBornAnimCb != null)
        {
            finishBornAnimCb();
        }
    }

    public override void UpdateModelHeight()
    {
        SphereCollider sphereCollider = collider as SphereCollider;
        if (sphereCollider != null)
        {
       
            // The top of the sphere in world height. For example, a scale y of 2 with center.y 1
            // and radius 0.5 gives 2 × 1.5 = 3.
            m_height = myTransform.localScale.y * (sphereCollider.center.y + sphereCollider.radius);
        }
        else
        {
            base.UpdateModelHeight();
        }
    }

    /// <summary>
    /// Derives the warning circle's radius and centre from the sphere collider on the skill's first
    /// effect prefab.
    /// </summary>
    public override void ComputeCircleWarning(int skillID)
    {
        if (skillID == 440604)
        {
            return;
        }
        int skillConfigID = SkillData.GetData(skillID).editor_config_id;
        Config config = Game.skillConfigs.GetConfigByID(skillConfigID);
        if (config != null)
        {
            int count = config.m_fx.Count;
            if (count > 0)
            {
                string fxName = config.m_fx[0].name;
                if (fxName == string.Empty)
                {
                    return;
                }
                // Strips the extension and directory. For example, "fx/boss/ring.prefab" becomes
                // "ring", the pool name passed to Spawn.
                string pName = fxName.Split('.')[0];

                string[] arr_s = pName.Split('/');

                int l = arr_s.Length;

                string fName = arr_s[l - 1];

                // The prefab is spawned only to read its collider and is despawned right after.
                Transform t = PrefabManager.Instance().Spawn(fName);
                if (t != null)
                {
                    SphereCollider sphereCollider = t.GetComponent<SphereCollider>();
                    if (sphereCollider != null)
                    {
                        // The radius is scaled by the prefab's x scale. The centre offset below
                        // uses the same x scale.
                        circleWarningRaduis = sphereCollider.radius * t.localScale.x;
                        int objType = config.m_objType;
                        switch (objType)
                        {
                            case 0:
                                // For objType 0, the circle sits at the boss, offset by the
                                // collider centre flattened to the ground and turned by the boss's
                                // local rotation. This one skill also shifts it 0.2 forward first.
                                if (skillID == 440702)
                                {
                                    circleWarningPos = GetCurPos();

                                    Vector3 vCenter = sphereCollider.center * t.localScale.x;
                                    vCenter.y = 0.0f;
                                    vCenter.z += 0.2f;
                                    vCenter = myTransform.localRotation * vCenter;
                                    circleWarningPos += vCenter;
                                }
                                else
                                {
                                    circleWarningPos = GetCurPos();

                                    Vector3 vCenter = sphereCollider.center * t.localScale.x;
                                    vCenter.y = 0.0f;
                                    vCenter = myTransform.localRotation * vCenter;
                                    circleWarningPos += vCenter;
                                }
                                break;
                            default:
                                // For any other object type, the circle goes to touchPos.
                                circleWarningPos = touchPos;
                                break;
                        }
                        sphereCollider = null;
                    }

                    PrefabManager.Instance().Despawn(t);
                    t = null;
                }
            }
        }
    }

    public override void ReleaseDataOnDead()
    {
        base.ReleaseDataOnDead();
        RemoveAllBuffer(false);
        DestroyWarning();
    }

    /// <summary>
    /// Caches IsCurAtkSelfRound's answer. OnSkill resets the cache for each new skill.
    /// </summary>
    bool bNeedCheckIsCurAtkSelfRound = true;
    bool bIsCurAtkSelfRound = false;
    public override bool OnSkill(int skillID)
    {
        bNeedCheckIsCurAtkSelfRound = true;
        bIsCurAtkSelfRound = false;
        bool result = base.OnSkill(skillID);
        // Using this skill adds 8 to the other skill's cooldown through SetCDMore, but only when
        // both skills are present.
        if (skillID == 440402)
        {
            SkillItem currentSkill1 = GetSkillBySkillId(440402);
            SkillItem currentSkill2 = GetSkillBySkillId(440403);
            if (currentSkill1 != null && currentSkill2 != null)
                currentSkill2.SetCDMore(8);
        }
        return result;
    }

    
    /// <summary>
    /// The check runs once per OnSkill, and only after a usable skill is found. Until then it keeps
    /// retrying and returns false.
    /// </summary>
    public override bool IsCurAtkSelfRound()
    {

        if (bNeedCheckIsCurAtkSelfRound)
        {
            SkillItem skillItem = GetCanUseSkill();
            if (skillItem != null)
            {
                bNeedCheckIsCurAtkSelfRound = false;
                int skillConfigID = SkillData.GetData((int)skillItem.data.templateID).editor_config_id;
                Config config = Game.skillConfigs.GetConfigByID(skillConfigID);
                if (config != null)
                {
                    int objType = config.m_objType;
                    // Counts as self-round only for config object type 0 combined with range_type
                    // 4.
                    if (objType == 0 && skillItem.data.range_type == 4)
                    {
                        bIsCurAtkSelfRound = true;
                    }
                }
            }
        }
        return bIsCurAtkSelfRound;
    }

    public override void ResetTargetAfterAtk()
    {

        float pro = StaticMonster_boss.Instance().getFloat(m_TemplateID, "atktarget_pro");

        float num = Random.Range(0.0f, 1.0f);

        // A roll above atktarget_pro picks the general, if one exists and can be attacked.
        // Otherwise the player is picked. With pro 0.7, a roll of 0.8 goes to the general and 0.5
        // to the player.
        if (num > pro && Game.myGeneral && Game.myGeneral.CanBeAtk())
        {
            ChangeTarget(Game.myGeneral);
        }
        else
        {
            ChangeTarget(Game.myPlayer);
        }
    }

    public delegate void DelPlayCutSceneBeforeDead();
    public DelPlayCutSceneBeforeDead eventPlayCutSceneBeforeDead = null;

    /// <summary>
    /// When true, OnDead leaves eventDead for CallDeadEvent.
    /// </summary>
    public bool bCallDeadEventByCutScene = false;

    public bool isDead2Success = false;

    /// <summary>
    /// Fires eventDead at most once, since it is nulled afterwards.
    /// </summary>
    public void CallDeadEvent()
    {
        if (eventDead != null)
        {
            eventDead(this);
            eventDead = null;
        }
    }

    /// <summary>
    /// Repeats every 0.01 s until CancelFollow. Each call turns the boss part way toward target, so
    /// target must be set.
    /// </summary>
    public void FollowTarget()
    {
        InvokeRepeating("InvokeFollow", 0, 0.01f);
    }

    public bool bNeedPatrol = false;
    private void InvokeFollow()
    {
        Vector3 dirToTarget = Vector3.Normalize(target.GetCurPos() - GetCurPos());
        Quaternion toRotation = Quaternion.LookRotation(dirToTarget);
        // Time.deltaTime is the lerp fraction, so each call covers only a small share of the
        // remaining turn.
        SetCurRotation(Quaternion.Lerp(GetCurRotation(), toRotation, Time.deltaTime));
    }

    public void CancelFollow()
    {
        CancelInvoke("InvokeFollow");
    }

    public void PlayDongzhuoSkill3()
    {


        PlayAnimationByName("skill03", false);

        // The direction is captured once, when the skill starts. Each later effect is placed from
        // the boss's position at spawn time.
        dongzhuoSkill3Dir = Vector3.Normalize(target.GetCurPos() - GetCurPos());


        Invoke("DelayDongzhuoSkillEffect1", 1.0f);
    }

    private Vector3 dongzhuoSkill3Dir = Vector3.zero;

    /// <summary>
    /// Spawns three effects in a chain, at 1.0 s, 1.6 s and 2.2 s, placed 0.2, 0.4 and 0.6 along
    /// the stored direction.
    /// </summary>
    void DelayDongzhuoSkillEffect1()
    {
        Transform t = PrefabManager.Instance().Spawn("skill_sunquan4_11");
        t.position = dongzhuoSkill3Dir * 0.2f + GetCurPos();
        Invoke("DelayDongzhuoSkillEffect2", 0.6f);
    }

    void DelayDongzhuoSkillEffect2()
    {
        Transform t = PrefabManager.Instance().Spawn("skill_sunquan4_11");
        t.position = dongzhuoSkill3Dir * 0.4f + GetCurPos();
        Invoke("DelayDongzhuoSkillEffect3", 0.6f);
    }

    void DelayDongzhuoSkillEffect3()
    {
        Transform t = PrefabManager.Instance().Spawn("skill_sunquan4_11");
        t.position = dongzhuoSkill3Dir * 0.6f + GetCurPos();
    }
}
