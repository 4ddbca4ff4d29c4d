/*
 * Drives a companion character built on Player that follows either the local player or the enemy
 * player. Init picks the side from the third init parameter and switches control to AI.
 * CreateCharacter and CreateCharacterUIShow record in m_oldChar whether the model is named
 * "general". That flag then routes SetAnimation, SetAnimationUIShow and UpdateAttackSpeed to the
 * old or the new clip sets and speed formulas. OnSkill checks and spends skill stones before
 * entering a cast or avatar state. OnDead schedules ReviveCallback outside PVP, which refills HP
 * and restarts AI at the local player's position.
 */
using GlobalDef;
using UnityEngine;
using System.Collections.Generic;

public class General : Player
{
    /// <summary>
    /// Set by CreateCharacter or CreateCharacterUIShow and read by SetAnimation, SetAnimationUIShow
    /// and UpdateAttackSpeed; before either create call it is false, so those methods take the
    /// new-model path.
    /// </summary>
    private bool m_oldChar = false;
    /// <summary>
    /// Tracked avatar transforms; RemoveAllAvatar destroys the GameObject of each non-null entry
    /// and then empties the list.
    /// </summary>
    public List<Transform> Avatars = new List<Transform>();

    protected override void Awake()
    {
        m_unitType = enCharacterType.CHAR_TYPE_ATTENDANT;
        // With no generals reported by HeroManager, the object deactivates itself before
        // base.Awake runs.
        if (MonoInstancePool.getInstance<HeroManager>(true, null).getGeneralCount() <= 0)
        {
            SafeGameObject.SetActiveSafe(gameObject, false);
        }

        base.Awake();
    }
    protected override void Start()
    {
        base.Start();
    }

    public override void Init(object[] parm)
    {
        // parm[2] must be a boxed int or the unboxing cast throws; a value of 8 sets the enemy
        // type before base.Init, so base initialization already sees it.
        if (((int)(parm[2])) == 8)
        {
            this.m_unitType = enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT;
        }
        base.Init(parm);
        this.m_stateMgr.SetCurControlState(enStat.STAT_CONTROL_AI, null);

        this.invincible = false;
        // The base version is called directly because this class's own SetAtkCollision override is
        // empty.
        base.SetAtkCollision(false);

        // Only parm[2] == 2 follows the local player; any other value, including 8, follows
        // ObjectManager.enemyPlayer. After Init the unit type is therefore one of the two
        // attendant types.
        if (((int)(parm[2])) == 2)
        {
            followTarget = Game.myPlayer;
            heroData.cha_type = enCharacterType.CHAR_TYPE_ATTENDANT;
            this.m_unitType = enCharacterType.CHAR_TYPE_ATTENDANT;
        }
        else
        {
            followTarget = ObjectManager.enemyPlayer;
            heroData.cha_type = enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT;
            this.m_unitType = enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT;

        }
    }

    /// <summary>
    /// Empty: calls through this type have no effect, which is why Init calls base.SetAtkCollision.
    /// </summary>
    public override void SetAtkCollision(bool enable)
    {
    }

    public override bool CreateCharacter(string name)
    {
        // Only the exact name "general" selects the old model; the flag is set before
        // base.CreateCharacter, so any override reached from the base call already sees the chosen
        // model.
        if (name == "general")
        {
            m_oldChar = true;
        }
        else
        {
            m_oldChar = false;
        }

        bool b = base.CreateCharacter(name);

        if (false == b)
        {
            return false;
        }

        int type = heroData.heroType;

        // For the old model, children named chg_2 to chg_6 are variant parts, and each one whose
        // digit differs from heroType is hidden. Example: heroType 4 keeps chg_4 and hides chg_2,
        // chg_3, chg_5 and chg_6; a heroType outside 2 to 6 hides all five. Other children are
        // left as they are.
        if(m_oldChar)
        {
            
            Transform[] trs = gameObject.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trs.Length; i++)
            {
                for (int num = 2; num <= 6; num++)
                {
                    string strChg = "chg_" + num;
                    if (trs[i].name == strChg)
                    {
                        if (type == num)
                        {
                            break;
                        }
                        else
                        {
                            SafeGameObject.SetActiveSafe(trs[i].gameObject, false);
                            break;
                        }
                    }
                }
            }
        }

        SetColliderEnabled(true);
        return true;
    }

    /// <summary>
    /// 在召唤界面里显示的时候调用的
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public override bool CreateCharacterUIShow(string name)
    {
        // Same model choice and chg_ part hiding as CreateCharacter, but only locomotion clips are
        // then set up, through SetAnimationUIShow.
        if (name == "general")
        {
            m_oldChar = true;
        }
        else
        {
            m_oldChar = false;
        }

        bool b = base.CreateCharacterUIShow(name);

        if (false == b)
        {
            return false;
        }

        int type = heroData.heroType;

        if (m_oldChar)
        {

            Transform[] trs = gameObject.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trs.Length; i++)
            {
                for (int num = 2; num <= 6; num++)
                {
                    string strChg = "chg_" + num;
                    if (trs[i].name == strChg)
                    {
                        if (type == num)
                        {
                            break;
                        }
                        else
                        {
                            SafeGameObject.SetActiveSafe(trs[i].gameObject, false);
                            break;
                        }
                    }
                }
            }
        }

        SetColliderEnabled(true);

        // heroType is passed as the weapon type, so it must be an EquipNeedRoleType value;
        // otherwise the switch logs an error and the clip names get no suffix.
        SetAnimationUIShow(heroData.heroType, (int)this.heroData.modelsize);
        return true;
    }

    public override bool SetAnimation(int weaponType, int aniPoolType)
    {
        // New models are handed to SetNewAnimation. The old path copies clips from the shared old
        // animation prefab and stores each under a name without the weapon suffix.
        if (false == m_oldChar)
        {
            SetNewAnimation(weaponType, aniPoolType);
            return true;
        }
        Animation anim = null;

        string postFix = string.Empty;
        m_weaponType = weaponType;

        anim = PrefabManager.Instance().gernalOldAniObj.GetComponent<Animation>();

        // The old model has no E_KNIFE case, so that type logs an error and falls back to
        // unsuffixed source names such as "run".
        switch ((EquipNeedRoleType)weaponType)
        {
            case EquipNeedRoleType.E_TWOKNIFE:
                postFix = "_duel";
                break;
            case EquipNeedRoleType.E_LONGKNIFE:
                postFix = "_halberd";
                break;
            case EquipNeedRoleType.E_LONGWEAPON:
                postFix = "_staff";
                break;
            case EquipNeedRoleType.E_LONGDISTANCE:
                postFix = "_bow";
                break;
            case EquipNeedRoleType.E_MAGE:
                postFix = "_magic";
                break;
            default:
                Debug.LogError("weaponType is error type = " + weaponType);
                break;

        }

        for (int i = 0; i < 5; i++)
        {
            // Example with E_LONGDISTANCE: source "attack3_bow" is stored as "attack3" and
            // "2t_bow" as "2t", so the rest of the code can use names that do not depend on the
            // weapon.
            m_animation.AddClip(anim.GetClip("attack" + (i + 1).ToString() + postFix), "attack" + (i + 1).ToString());
        }
        
        for (int i = 1; i < 5; i++)
        {
            m_animation.AddClip(anim.GetClip(i.ToString() + "t" + postFix), i.ToString() + "t");
        }
        m_animation.AddClip(anim.GetClip("run" + postFix), "run");
        m_animation.AddClip(anim.GetClip("walk" + postFix), "walk");
        m_animation.AddClip(anim.GetClip("idle" + postFix), "idle");

        // change_out, dodge, behitdown, dead, cast1 to cast3 and the skill clips are not added
        // here, so they must already be on m_animation; indexing a missing state returns null and
        // the assignment throws.
        m_animation["idle"].speed = 0.1f;
        m_animation["walk"].speed = 0.9f;
        m_animation["change_out"].speed = 0.2f;
        m_animation["change_in"].speed = 0.2f;
        m_animation["dodge"].speed = 0.4f;
        m_animation["behitdown"].speed = 0.7f;
        m_animation["dead"].speed = 0.5f;
        m_animation["run"].speed = 0.6f;
        m_animation["cast1"].speed = 0.25f;
        m_animation["cast2"].speed = 0.25f;
        m_animation["cast3"].speed = 0.25f;

        // Higher layers take precedence while they play: locomotion 0, attacks 1, skills and dodge
        // 2, change, hit and cast 3, dead 4.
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
        m_animation["skill01"].layer = 2;
        m_animation["skill02"].layer = 2;
        m_animation["skill03"].layer = 2;
        m_animation["skill04"].layer = 2;
        m_animation["dodge"].layer = 2;
        m_animation["cast1"].layer = 3;
        m_animation["cast2"].layer = 3;
        m_animation["cast3"].layer = 3;

        // ClampForever holds the last frame of the death clip instead of looping it.
        m_animation["dead"].wrapMode = WrapMode.ClampForever;

        // Attack clip speeds come from UpdateAttackSpeed so they follow the current attack speed
        // stat.
        UpdateAttackSpeed();

        m_animation["skill01"].speed = 0.2f;
        m_animation["skill02"].speed = 0.2f;
        m_animation["skill03"].speed = 0.25f;
        m_animation["skill04"].speed = 0.2f;
        m_animation["wheelwind"].speed = 0.34f;
        m_animation["rapidstab"].speed = 0.3f;

        return true;
    }

    /// <summary>
    /// Builds the new-model clip set from gernalAniObj: suffixed attack and t clips, skill clips
    /// named by each skill's config, and shared unsuffixed hit, death and change clips.
    /// </summary>
    public bool SetNewAnimation(int weaponType, int aniPoolType)
    {
        Animation anim = PrefabManager.Instance().gernalAniObj.GetComponent<Animation>();
        string postFix = string.Empty;
        m_weaponType = weaponType;

        switch ((EquipNeedRoleType)weaponType)
        {
            case EquipNeedRoleType.E_KNIFE:
                postFix = "_blade";
                break;
            case EquipNeedRoleType.E_TWOKNIFE:
                postFix = "_dswords";
                break;
            case EquipNeedRoleType.E_LONGKNIFE:
                postFix = "_axe";
                break;
            case EquipNeedRoleType.E_LONGWEAPON:
                postFix = "_pike";
                break;
            case EquipNeedRoleType.E_LONGDISTANCE:
                postFix = "_bow";
                break;
            case EquipNeedRoleType.E_MAGE:
                postFix = "_staff";
                break;
            default:
                Debug.LogError("weaponType is error type = " + weaponType);
                break;
        }

        for (int i = 0; i < 5; i++)
        {
            // Example with E_KNIFE: "attack02_blade" becomes "attack2" and "t03_blade" becomes
            // "3t", the same names the old path produces.
            m_animation.AddClip(anim.GetClip("attack0" + (i + 1).ToString() + postFix), "attack" + (i + 1).ToString());
        }

        for (int i = 1; i < 5; i++)
        {
            m_animation.AddClip(anim.GetClip("t0" + (i).ToString() + postFix), i.ToString() + "t");
        }

        SkillConfigs config = Game.skillConfigs;
        List<SkillItem> lsSkills = m_data.GetSkillManager().skills;

        // Null skill entries are skipped. A missing editor config logs the templateID and skips
        // that skill. Animation and cast clips are added under their own names on layer 2 only
        // when the prefab has them, and an empty castAniName is skipped.
        for (int i = 0; i < lsSkills.Count; i++)
        {
            if (null == lsSkills[i])
                continue;

            int templateID = lsSkills[i].templateID;
            int editor_config_id = lsSkills[i].data.editor_config_id;
            Config item = config.GetConfigByID(editor_config_id);

            if (null == item)
            {
                Debuger.LogError("===SkillID = " + templateID);
                continue;
            }

            string aniName = item.m_aniName;
            string castAniName = item.m_castAniName;


            if (anim.GetClip(aniName))
            {
                m_animation.AddClip(anim.GetClip(aniName), aniName);
                m_animation[aniName].layer = 2;
            }

            if (castAniName != string.Empty && null != anim.GetClip(castAniName))
            {
                m_animation.AddClip(anim.GetClip(castAniName), castAniName);
                m_animation[castAniName].layer = 2;
            }
        }
        m_animation.AddClip(anim.GetClip("run" + postFix), "run");
        m_animation.AddClip(anim.GetClip("walk" + postFix), "walk");
        m_animation.AddClip(anim.GetClip("idle" + postFix), "idle");
        m_animation.AddClip(anim.GetClip("dead"), "dead");
        m_animation.AddClip(anim.GetClip("behitdown"), "behitdown");
        m_animation.AddClip(anim.GetClip("behitfly"), "behitfly");
        m_animation.AddClip(anim.GetClip("change_in"), "change_in");
        m_animation.AddClip(anim.GetClip("change_out"), "change_out");

        // Unlike the old path, no dodge, cast or skill speeds are set here, so skill clips keep
        // their default speed.
        m_animation["idle"].speed = 0.1f;
        m_animation["walk"].speed = 0.9f;
        m_animation["change_out"].speed = 0.2f;
        m_animation["change_in"].speed = 0.2f;
        m_animation["behitdown"].speed = 0.7f;
        m_animation["dead"].speed = 0.5f;
        m_animation["run"].speed = 0.6f;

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

        m_animation["dead"].wrapMode = WrapMode.ClampForever;

        UpdateAttackSpeed();

        return true;
    }

    /// <summary>
    /// New models use 0.72 + attack speed and old models use 0.24 + attack speed / 3. Example with
    /// GetAtkSpeed() = 0.6: new gives 1.32 and old gives 0.44. All five attack clips must already
    /// be on m_animation.
    /// </summary>
    public override void UpdateAttackSpeed()
    {
        float clipSpeed = 0;
        if (false == m_oldChar)
        {
            clipSpeed = 0.2f * 3.6f + GetAtkSpeed();
        }
        else
        {
            clipSpeed = 0.24f + GetAtkSpeed() / 3;
        }
        m_animation["attack1"].speed = clipSpeed;
        m_animation["attack2"].speed = clipSpeed;
        m_animation["attack3"].speed = clipSpeed;
        m_animation["attack4"].speed = clipSpeed;
        m_animation["attack5"].speed = clipSpeed;
    }

    /// <summary>
    /// touchPos becomes the target position when it is within attack range. Otherwise it is the
    /// point exactly attack range away along the line toward the target: a target 10 units away
    /// with range 3 gives a point 3 units out. With no target, touchPos is left unchanged.
    /// </summary>
    public override void SetTargetTouchPos()
    {
        if (target != null)
        {
            Vector3 targetPos = GetTargetPos();

            Vector3 myPos = GetCurPos();
            float distance = Vector3.Distance(targetPos, myPos);

            float roleRadius = GetAtkDis();
            if (distance > roleRadius)
            {
                Vector3 offset = Vector3.Normalize(targetPos - myPos) * roleRadius;
                touchPos = myPos + offset;
            }
            else
            {
                touchPos = targetPos;
            }
        }
    }
    public override float GetAtkDis()
    {
        return GetNormalAtkDis();
    }

    public void BoomOn(int idx, bool collider)
    {
    }

    public override bool OnSkill(int skillID)
    {
        // Returns false for an unknown skill, for a skill with no state (413001 is exempt), or
        // when stones are short. Stones are spent only when buff state 120 is absent.
        SkillItem skill = GetSkillBySkillId(skillID);
        if (skill == null)
        {
            return false;
        }
        enStat skillStat = GetSkillStat(skillID);
        if (skillID != 413001 && skillStat == enStat.STAT_NONE)
        {
            return false;
        }

        //消耗技能石
		if (!SkillCtrl.instance.HasStone((int)skill.data.costSkillStone))
        {
            return false;
        }

        // HasStone is checked above even when buff 120 waives the cost, so a character with too
        // few stones cannot cast either way.
        if (!m_data.HasBuffState(120))
        {
			if (!SkillCtrl.instance.CostStone((int)skill.data.costSkillStone))
            {
                return false;
            }
        } 
        // Any attack is cancelled and the rigidbody is made heavy with high drag before the new
        // state starts; AddForce with Vector3.zero adds no force.
        CancelAtk();

        m_rigidbody.drag = 200f;
        m_rigidbody.mass = 200f;
        m_rigidbody.AddForce(Vector3.zero);

        HeroSounds.Instance.SkillWhoopSound(this);

        // 413001 enters the avatar state with only skill_id and true as the last argument. Other
        // skills enter the cast state, passing their own state as next_stat.
        if (skillID == 413001)
        {
            Dictionary<string, System.Object> param = new Dictionary<string, System.Object>();
            param.Add("skill_id", skillID);
            return SetCurActionState(enStat.STAT_ACTION_ZHAOYUNER_AVATAR, param, true);
        }else {
            Dictionary<string, System.Object> param = new Dictionary<string, System.Object>();
            param.Add("skill_id", skillID);
            param.Add("next_stat", skillStat);
            return SetCurActionState(enStat.STAT_ACTION_GENERAL_CAST, param, false);        
        }
    }

    public override bool OnDead()
    {
        base.OnDead();
        SetColliderEnabled(false);
        if (false == LevelData.IsPVPMode)
        {
            // The revive is scheduled by name, 15 seconds later, and only outside PVP; avatars are
            // destroyed at once in both cases.
            Invoke("ReviveCallback", 15f);
        }
        RemoveAllAvatar();
        return true;
    }

    void ReviveCallback()
    {
        // Returns early if the character is already alive.
        if (false == this.m_bDead)
            return;

        SetColliderEnabled(true);
        m_bDead = false;
        // Revives at the local player's current position with the change_in clip and sets HP to
        // m_data.getMaxPro(2), then restarts AI and rebuilds the shadow.
        Dictionary<string, System.Object> param = new Dictionary<string, System.Object>();
        param.Add("pos", Game.myPlayer.GetCurPos());
        param.Add("aniName", "change_in");

        this.SetToProp(NewHeroProperty.PRO_HP, m_data.getMaxPro(2), true, true);
        m_stateMgr.SetCurActionState(enStat.STAT_ACTION_REVIVE, param);
        HeroSounds.Instance.BornSound(this);
        StartAI();

        SetShadow();

        // Drops any other pending ReviveCallback calls, such as one from a second OnDead, so the
        // revive runs once.
        CancelInvoke("ReviveCallback");
        OnRevive();
    }

    public override void OnRevive()
    {
        base.OnRevive();
    }

    void KMDebug()
    {
        // Kills the character directly by setting HP to zero and calling OnDead.
        SetToProp(NewHeroProperty.PRO_HP, 0.0f, true, true);
        OnDead();
    }


    public override void SetShadow()
    {
        // Enemy attendants get no shadow in PVP.
        if(IsEnmeyAttendant() && LevelData.IsPVPMode)
        {
            return;
        }

        base.SetShadow();

        // Any previous arrow marker goes back to the pool before a new general_arrow is spawned,
        // parented and rotated to this character, so only one marker exists.
        if (null != m_arrowShadow)
        {
            PrefabManager.Instance().Despawn(m_arrowShadow);
        }
        m_arrowShadow = null;
        m_arrowShadow = PrefabManager.Instance().Spawn("general_arrow");
        m_arrowShadow.parent = m_transform;
        SafeGameObject.SetActiveSafe(m_arrowShadow.gameObject, true);
        m_arrowShadow.GetComponent<Shadow>().Pickparent(m_transform, 1);
        m_arrowShadow.rotation = GetCurRotation();
    }

    /// <summary>
    /// 武将召唤界面 挂载的动作
    /// </summary>
    /// <param name="weaponType"></param>
    /// <param name="aniPoolType"></param>
    /// <returns></returns>
    public bool SetAnimationUIShow(int weaponType, int aniPoolType)
    {
        // UI variant: adds only run, walk and idle, with the same suffix tables and speeds as the
        // full setup; layers and attack clips are not set.
        if (false == m_oldChar)
        {
            SetNewAnimationUIShow(weaponType, aniPoolType);
            return true;
        }
        Animation anim = null;

        string postFix = string.Empty;
        m_weaponType = weaponType;

        anim = PrefabManager.Instance().gernalOldAniObj.GetComponent<Animation>();

        switch ((EquipNeedRoleType)weaponType)
        {
            case EquipNeedRoleType.E_TWOKNIFE:
                postFix = "_duel";
                break;
            case EquipNeedRoleType.E_LONGKNIFE:
                postFix = "_halberd";
                break;
            case EquipNeedRoleType.E_LONGWEAPON:
                postFix = "_staff";
                break;
            case EquipNeedRoleType.E_LONGDISTANCE:
                postFix = "_bow";
                break;
            case EquipNeedRoleType.E_MAGE:
                postFix = "_magic";
                break;
            default:
                Debug.LogError("weaponType is error type = " + weaponType);
                break;

        }

        m_animation.AddClip(anim.GetClip("run" + postFix), "run");
        m_animation.AddClip(anim.GetClip("walk" + postFix), "walk");
        m_animation.AddClip(anim.GetClip("idle" + postFix), "idle");

        m_animation["idle"].speed = 0.1f;
        m_animation["walk"].speed = 0.9f;
        m_animation["run"].speed = 0.6f;
        return true;
    }

    /// <summary>
    /// New-model UI variant that uses the gernalAniObj suffixes.
    /// </summary>
    public bool SetNewAnimationUIShow(int weaponType, int aniPoolType)
    {
        Animation anim = PrefabManager.Instance().gernalAniObj.GetComponent<Animation>();
        string postFix = string.Empty;
        m_weaponType = weaponType;

        switch ((EquipNeedRoleType)weaponType)
        {
            case EquipNeedRoleType.E_KNIFE:
                postFix = "_blade";
                break;
            case EquipNeedRoleType.E_TWOKNIFE:
                postFix = "_dswords";
                break;
            case EquipNeedRoleType.E_LONGKNIFE:
                postFix = "_axe";
                break;
            case EquipNeedRoleType.E_LONGWEAPON:
                postFix = "_pike";
                break;
            case EquipNeedRoleType.E_LONGDISTANCE:
                postFix = "_bow";
                break;
            case EquipNeedRoleType.E_MAGE:
                postFix = "_staff";
                break;
            default:
                Debug.LogError("weaponType is error type = " + weaponType);
                break;
        }
        m_animation.AddClip(anim.GetClip("run" + postFix), "run");
        m_animation.AddClip(anim.GetClip("walk" + postFix), "walk");
        m_animation.AddClip(anim.GetClip("idle" + postFix), "idle");

        m_animation["idle"].speed = 0.1f;
        m_animation["walk"].speed = 0.9f;
        m_animation["run"].speed = 0.6f;
        return true;
    }

    public override void OnDamBody(int damage)
    {
    }

    public override bool OnHit(int hp, GlobalDef.enHitType type, Character attacker, bool isSkill)
    {
        // In PVP, when a Player attacker's GetPvpAtk exceeds this general's own, the difference is
        // added to the damage. Example: 50 against 30 adds 20, so hp 100 becomes 120; an equal or
        // lower value adds nothing.
        if (LevelData.IsPVPMode && attacker is Player)
        {
            General enemy = this;
            // Only a Player attacker carries heroData, so other attackers skip this rule.
            int hurt = (attacker as Player).heroData.GetPvpAtk();
            int defense = enemy.heroData.GetPvpAtk();
            if (hurt > defense)
            {
                hp += hurt - defense;
            }
        }

        return OnHitWithoutPVPDmg(hp, type, attacker, isSkill);
    }

    public bool OnHitWithoutPVPDmg(int hp, GlobalDef.enHitType type, Character attacker, bool isSkill = true)
    {
        // Base hit handling runs first. Then, only for enemy attendants taking positive damage,
        // the amount is queued as text on the crit or normal HUD list; other hit types show no
        // text.
        bool ret = base.OnHit(hp, type, attacker, isSkill);
        if (m_unitType == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT && hp > 0)
        {
            if (type == GlobalDef.enHitType.HIT_TYPE_CRIT)
            {
                critHUD.Add(hp.ToString());
            }
            else if (type == GlobalDef.enHitType.HIT_TYPE_NORMAL)
            {
                normalHUD.Add(hp.ToString());
            }
        }
        return ret;
    }

    protected override float GetMyHUDPosY()
    {
        return 0.14f;   
    }

    public override void ReleaseDataOnDead()
    {
        base.ReleaseDataOnDead();
        // All buffs are also removed, after the base release.
        RemoveAllBuffer(true);
    }

    void OnDisable()
    {
    }

    public void RemoveAllAvatar()
    {
        // Unity's null check also skips avatars that were already destroyed; the list is cleared
        // afterward, so a second call finds nothing.
        for (int i = 0; i < Avatars.Count; i++)
        {
            if (Avatars[i] != null)
                GameObject.Destroy(Avatars[i].gameObject);
        }
        Avatars.Clear();
    }
}
