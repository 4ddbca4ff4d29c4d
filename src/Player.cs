/*
 * Drives a hero-type unit on top of Character. It picks its hero data from the unit type, builds
 * the model, weapon and basic-attack component, and handles dodge, sprint, skill casting, damage
 * and death. Reading heroData lazily runs InitHeroData, and that enables the PVP collider found in
 * Awake, so Awake must run before heroData is first read. Init creates the model, where ProcessJoy
 * sizes m_atkCollider by weapon type, then adds the basic-attack component, places the unit and
 * applies buffs. That collider is shared state: its size is the fallback attack distance, and
 * dodge and both sprints switch it off.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : Character
{
	/// <summary>
	/// Set by CreateCharacter from the Hero component in the children; the hand-position and weapon
	/// calls depend on it.
	/// </summary>
	public Hero m_hero;
	/// <summary>
	/// Filled by AddNormalAtk according to myWeaponType.
	/// </summary>
	public NormalAtkBase m_normalAtk;
	/// <summary>
	/// Left null when there is no "PVPCollider" child; SetPvpCollider tolerates that.
	/// </summary>
	private SphereCollider m_pvpCollider;

	/// <summary>
	/// When true, InitHeroData builds a separate, skill-less copy of the general's data, and Init
	/// snaps the unit to its spawn point instead of playing the jump-in.
	/// </summary>
	public bool m_isAvatar = false; // 主将的替身

	public delegate void DelCanUseSkill(bool canUse);
	/// <summary>
	/// Raised by EventCheckSkill on every action-state change, telling listeners whether skills may
	/// be used.
	/// </summary>
	public DelCanUseSkill eventCanUseSkill;
	/// <summary>
	/// Listeners are added through LoginEventOnSP and invoked by EventOnSP.
	/// </summary>
	protected DelOnPropChange eventOnSp;

    /// <summary>
    /// Force applied along m_curDir by SetDodge, with the rigidbody mass set to 2.
    /// </summary>
    protected int dodgeForce = 220;
	protected float m_reviveHP = 0;
    /// <summary>
    /// The sphere on the "AtkCollider" child; ProcessJoy rewrites its center and radius, and
    /// GetAtkDis reads them back.
    /// </summary>
    protected SphereCollider m_atkCollider
    { get; set; }
    /// <summary>
    /// Returned to the pool and cleared by HideShadow.
    /// </summary>
    public Transform m_arrowShadow
    { get; set; }
	
	/// <summary>
	/// When true, OnSp still passes its checks but never changes the SP property.
	/// </summary>
	private bool bUnlimitedSp = false;

    /// <summary>
    /// The local and enemy player get a head sprite: arcade mode picks one of three fixed names
    /// from selectIdx (1, 2, anything else). Outside arcade, the enemy uses PVP fight data and the
    /// local player uses head settings. An empty result, and every other unit type, falls back to
    /// heroData.icon.
    /// </summary>
    public string iconNameByBattle
    {
        get
        {
            if (m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER || m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER)
            {
				string head = string.Empty;
                if (LevelData.levelType == GlobalDef.LevelType.Arcade)
                {
                    int chooseJJRank = ArcadeManager.instance.player.selectIdx;
                    if (chooseJJRank == 1)
                    {
                        head = "JJ_01_1";
                    }
                    else if (chooseJJRank == 2)
                    {
                        head = "JJ_01_2";
                    }
                    else
                    {
                        head = "JJ_01_3";
                    }
                }
				else if (m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER)
				{
					head = HeadSetting.GetSpriteName (PVPRankData._instance.fightOtherData.head);
				}
                else
                {
                    head = HeadSetting.instance.GetMyHeadIconSpriteName();
                }

                if (head == string.Empty)
                {
                    head = heroData.icon;
                }
                return head;
            }
            else
            {
                return heroData.icon;
            }
        }
    }

    /// <summary>
    /// Lazily fills m_data on first read. It can still return null when InitHeroData leaves m_data
    /// null or m_data is not a HeroData.
    /// </summary>
    public HeroData heroData
    {
		get 
		{
			if (m_data == null) {
				InitHeroData ();
			}
			return m_data as HeroData;
		}
    }

	protected override void Awake ()
	{
		base.Awake ();
		// Subscribed here so skill-availability listeners are updated from the first state change
		// onward.
		eventOnState += EventCheckSkill;

		// A child named "AtkCollider" is required here: if Find returns null, the GetComponent
		// call throws.
		m_atkCollider = m_transform.Find("AtkCollider").GetComponent<SphereCollider>();
		if(m_transform.Find("PVPCollider") != null)
			m_pvpCollider = m_transform.Find("PVPCollider").GetComponent<SphereCollider>();
	}

    protected override void Start()
    {
        base.Start();
        // Runs after base.Start, so these values replace whatever the base set.
        m_invincible = false;
        bEnemy = false;   
    }

	/// <summary>
	/// Chooses where the data comes from. The local player and the non-avatar attendants share
	/// existing HeroData objects, while avatars get a freshly built one. After assignment the data
	/// is initialised and the PVP collider is enabled.
	/// </summary>
	protected virtual void InitHeroData()
	{
		if (m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER)
		{
            if (LevelData.levelType == GlobalDef.LevelType.Arcade)
            {
                m_data = ArcadeManager.instance.player;
                Debug.Log(" Arcade  mode ");
            }
            else
            {
                m_data = MonoInstancePool.getInstance<HeroManager>().getMainHero();
            }
			// Binds the buff controller to this unit so buffs act on this Character.
			m_data.InitBuffController(this);
		}
		else if (m_unitType == enCharacterType.CHAR_TYPE_ATTENDANT) 
		{
			if (m_isAvatar) {
                HeroData generalData = MonoInstancePool.getInstance<HeroManager>().getGeneralHero();
                LocalGeneralData localData = generalData.localGeneralData();
                // A new HeroData lets the skill removal and weapon swap below leave the shared
                // general data untouched.
                HeroData avatarData = new HeroData();
                avatarData.parseGeneralLocalData(localData);

                // 替身不用技能
                avatarData.RemoveAllSkill();

                // 替身使用光之斩 装备 
                int equipId = avatarData.equipmentId;
                // The replacement weapon item is rebuilt from the avatar's current equipmentId.
                LocalEquipData localEquip = new LocalEquipData(equipId, 0, 0, 0);
                EquipmentItem avatarSword = new EquipmentItem(localEquip);
                avatarData.equipmentList.SwitchItem(avatarSword, true);

                m_data = avatarData;
            }
            else {
                m_data = MonoInstancePool.getInstance<HeroManager>().getGeneralHero();
            }
            // The general may be absent, so binding is guarded.
            if (m_data != null) {
                m_data.InitBuffController(this);
            }
		}
		else if (m_unitType == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT) 
		{
			if (m_isAvatar) 
			{
				HeroData gen = PVPManager.instance.enemyGeneral;
				LocalGeneralData localData = gen.localGeneralData ();
				HeroData avaStarData = new HeroData ();
				avaStarData.parseGeneralLocalData (localData);
                avaStarData.RemoveAllSkill();

				// 替身使用光之斩 装备 
				int equipId = avaStarData.equipmentId;
				LocalEquipData localEquip = new LocalEquipData (equipId, 0, 0, 0);
				EquipmentItem avatarSword = new EquipmentItem (localEquip);
				avaStarData.equipmentList.SwitchItem (avatarSword, true);

				m_data = avaStarData;
			} 
			else 
			{
				m_data =  PVPManager.instance.enemyGeneral;
			}
			if(m_data !=  null )
				m_data.InitBuffController (this);
		}
		else if (m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER) 
		{
			m_data = PVPManager.instance.enemyPlayer;
			m_data.InitBuffController (this);
		}
		else 
		{
			Debug.LogError(" ------ hero type is error " + m_unitType , gameObject);
		}

        // Without data, the method stops before m_data.Init and before the PVP collider is
        // touched.
        if (m_data == null)
        {
            Debug.Log(" m_data is null  ---------only test scene");
            return;
        }

		if (m_data != null) {
			m_data.Init ();
		}

		// No-op outside PVP mode.
		SetPvpCollider (true);
	}

    /// <summary>
    /// parm[0] must be the model name string and parm[1] the spawn Vector3; the casts throw on
    /// other types. Reading heroData here triggers InitHeroData, and null data aborts before
    /// base.Init.
    /// </summary>
    public virtual void Init(object[] parm)
    {
        m_reviveHP = 0;

        if (heroData == null)
            return;

        base.Init(parm);
        CreateCharacter((string)parm[0]);
        // The unit starts idle before its basic-attack component is added and before it is placed.
        m_stateMgr.SetCurActionState(enStat.STAT_ACTION_IDLE, null);

        AddNormalAtk();

        Vector3 pos = (Vector3)(parm[1]);

        // With guide module 0 no placement happens. Avatars snap to the position, and every other
        // unit enters the revive state through JumpToPos.
        if (MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 0)
        {
        }
        else if (m_isAvatar)
        {
            SetCurPos(pos);
        }
        else
        {
            JumpToPos(pos);
        }

        // Each entry in the equipment-set buff list is applied once with this unit as source, so a
        // repeated ID is applied again.
        List<int> buffList = (m_data as HeroData).equipmentList.equipmentSets.GetBuffIds();
        int cnt = buffList.Count;
        for (int i = 0; i < cnt; ++i)
        {
            int buffID = buffList[i];
            AddBuffByID(buffID, null, null, 1, this);
        }

        // In PVP, attendants on either side get one fixed trio of buffs and players on either side
        // get another.
        if (LevelData.IsPVPMode) {
            if (m_unitType == enCharacterType.CHAR_TYPE_ATTENDANT || m_unitType == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT) {
                AddBuffByID(465028, null, null, 1, this);
                AddBuffByID(465029, null, null, 1, this);
                AddBuffByID(465030, null, null , 1, this);
            }
            if (m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER || m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER) {
                AddBuffByID(465025, null, null, 1, this);
                AddBuffByID(465026, null, null, 1, this);
                AddBuffByID(465027, null, null, 1, this);
            }
        }
    }

    /// <summary>
    /// Weapon types 1 to 6 each map to a basic-attack component. Any other value adds nothing,
    /// leaving m_normalAtk unchanged, which is null on a first call, and the effect setup is
    /// skipped.
    /// </summary>
    public void AddNormalAtk()
    {
        switch (myWeaponType)
        {
            case 1:
                m_normalAtk = myGameObject.AddComponent<NormalAtkSingle>();
                break;
            case 2:
                m_normalAtk = myGameObject.AddComponent<NormalAtkDouble>();
                break;
            case 3:
                m_normalAtk = myGameObject.AddComponent<NormalAtkLongKnife>();
                break;
            case 4:
                m_normalAtk = myGameObject.AddComponent<NormalAtkLong>();
                break;
            case 5:
                m_normalAtk = myGameObject.AddComponent<NormalAtkBow>();
                break;
			case 6:
				m_normalAtk = myGameObject.AddComponent<NormalAtkMagic>();
				break;
            default:
                break;
        }

        if (m_normalAtk) 
		{
            // The default effect is replaced by the dressed fashion's effect, but only for the
            // local or enemy player and only when one is set.
            string effPath = "ef_sword_1";
			FashionData fashion = null;
			if (m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER) {
				fashion = FashionManager.instance.GetCurDressedFashion();
			} else if (m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER) {
				fashion = FashionManager.instance.GetOtherDressedFashion();
			}
			if (fashion != null && fashion.effect != null) {
				effPath = fashion.effect;
			}
            m_normalAtk.LoadEffect (effPath);
			m_normalAtk.m_chaType = m_unitType;
		}
    }

    // 获得角色攻击速度
    public override float GetAtkSpeed()
    {
        float haste = base.GetAtkSpeed();
        return haste;
    }

    /// <summary>
    /// Builds the model, then sets the animation and the attack collider from heroType. Returns
    /// false when the Hero component is missing or the weapon fails to attach; the result of
    /// base.CreateCharacter is ignored.
    /// </summary>
    public override bool CreateCharacter(string name)
    {
        base.CreateCharacter(name);
        SetAnimation(heroData.heroType, (int)heroData.modelsize);
        // heroType is passed as ProcessJoy's weapon type, so both use the same numbering.
        ProcessJoy(heroData.heroType);
        m_hero = GetComponentInChildren<Hero>();
        if (m_hero == null)
        {
            Debug.LogError("not have hero script");
            return false;
        }

        if (heroData.heroType != 6)
        {
            if (!m_hero.AddWeaponToHero(m_data as HeroData))
            {
                Debug.LogError("add weapon error");
                return false;
            }

            m_hero.ReturnBlade();
        }

		// Type 6 gets no weapon; instead a pooled prefab is parented to the right hand at its
		// local origin.
		if (heroData.heroType == 6) {
			Transform parent = m_hero.m_rightHand;
			Transform exMagic = PrefabManager.Instance ().Spawn ("generalMagic01");
			exMagic.parent = parent;
			exMagic.localPosition = new Vector3 (0, 0, 0);
		}

        return true;
    }

    /// <summary>
    /// Same setup as CreateCharacter for UI display, without the animation, collider sizing or
    /// type-6 hand prefab.
    /// </summary>
    public override bool CreateCharacterUIShow(string name)
    {
        base.CreateCharacterUIShow(name);
        m_hero = GetComponentInChildren<Hero>();
        if (m_hero == null)
        {
            Debug.LogError("not have hero script", gameObject);
            return false;
        }

        if (heroData.heroType != 6)
        {
            if (!m_hero.AddWeaponToHero(m_data as HeroData))
            {
                Debug.LogError("add weapon error");
                return false;
            }

            m_hero.ReturnBlade();
        }

        return true;
    }

    //左手挂点位置
    public override Vector3 GetLeftHandPos()
    {
        // m_hero must already be set by CreateCharacter or CreateCharacterUIShow.
        return m_hero.GetLeftHandWorlPos();
    }

    //右手挂点位置
    public override Vector3 GetRightHandPos()
    {
        return m_hero.GetRightHandWorlPos();
    }

    /// <summary>
    /// Places the attack sphere ahead of the unit per type and sets the run animation speed. PVP
    /// pulls the center 0.05 closer. For example, type 3 in PVP gives center z 0.15 and radius
    /// 0.15, so GetAtkDis falls back to 0.30. Unlisted types get a zero center and zero radius.
    /// </summary>
    private void ProcessJoy(int weaponType)
    {
		Vector3 kCenter = Vector3.zero;
		float kRadius = 0;
		float pvp_pos = 0;
		
		if( LevelData.IsPVPMode )
			pvp_pos = 0.05f;
		
        switch (weaponType)
        {
            case 1:
				kCenter = new Vector3(0,0.05f,0.17f - pvp_pos);
				kRadius = 0.13f;
                SetAnimationSpeed("run", 0.6f);
                break;
            case 2:
				kCenter = new Vector3(0,0.05f,0.16f - pvp_pos);
				kRadius = 0.13f;
                SetAnimationSpeed("run", 0.6f);
                break;
            case 3:
				kCenter = new Vector3(0,0.05f,0.2f - pvp_pos);
				kRadius = 0.15f;
                SetAnimationSpeed("run", 0.45f);
                break;
            case 4:
				kCenter = new Vector3(0,0.05f,0.2f - pvp_pos);
				kRadius = 0.15f;
                SetAnimationSpeed("run", 0.6f);
                break;
            case 5:
				kCenter = new Vector3(0,0.05f,0.21f - pvp_pos);
				kRadius = 0.22f;
                SetAnimationSpeed("run", 0.6f);
                break;
            case 6:
				kCenter = new Vector3(0,0.05f,0.21f - pvp_pos);
				kRadius = 0.22f;
                SetAnimationSpeed("run", 0.6f);
                break;
        }

        m_atkCollider.center = kCenter;
        m_atkCollider.radius = kRadius;
    }

    public override void IgnoreAtkCollision(Collider otherCollision)
    {
        // The ignore is applied only when both colliders exist and are enabled.
        if (m_atkCollider && m_atkCollider.enabled && otherCollision && otherCollision.enabled)
        {
            Physics.IgnoreCollision(m_atkCollider, otherCollision);
        }
    }

    public override void SetAtkCollision(bool enable)
    {
        m_atkCollider.enabled = enable;
    }

    /// <summary>
    /// Cancels the attack, faces m_curDir and pushes with dodgeForce at mass 2. The attack collider
    /// is then disabled so the dodge raises no trigger contacts; ResetRigidBody restores the mass
    /// later.
    /// </summary>
    public void SetDodge()
    {
        CancelAtk();
        m_transform.rotation = Quaternion.LookRotation(m_curDir);
        m_rigidbody.mass = 2f;
        m_rigidbody.AddForce(m_curDir * dodgeForce);
        SetAtkCollision(false);
        GetComponent<NormalAtkBase>().OnFog(4);
        HeroSounds.Instance.PlayDodgeSound(this);
    }

    // 冲刺
    public void SetSprinting(Vector3 dir)
    {
        // Unlike a dodge, this uses the given direction with a heavier body and a larger force,
        // then stores that direction as m_curDir.
        CancelAtk();
        m_transform.rotation = Quaternion.LookRotation(dir);
        m_rigidbody.mass = 10f;
        m_rigidbody.AddForce(dir * 1300f);
        SetAtkCollision(false);
        GetComponent<NormalAtkBase>().OnFog(4);
        m_curDir = dir;
    }

    // 超级冲刺
    public void SetSuperSprinting(Vector3 dir)
    {
        // No force is applied here; SuperSprintFogCB runs 0.1 s later by name through Invoke, so
        // renaming it would break the call.
        CancelAtk();
        m_transform.rotation = Quaternion.LookRotation(dir);
        m_curDir = dir;
        SetAtkCollision(false);
        Invoke("SuperSprintFogCB", 0.1f);
    }

    private void SuperSprintFogCB()
    {
        GetComponent<NormalAtkBase>().OnFog(0);
    }

    public void CancelAtk()
    { 
        // Requires a NormalAtkBase component on this object.
        GetComponent<NormalAtkBase>().CancelAtk();
    }

    /// <summary>
    /// Restores the mass and drag that dodge, sprint and OnSkill change.
    /// </summary>
    public override void ResetRigidBody()
    {
        m_rigidbody.mass = 2.0f;
        m_rigidbody.drag = 5.0f;
    }

    /// <summary>
    /// Caches the "char" child on first use.
    /// </summary>
    public override Transform GetMod()
    {
        if (m_model == null)
        {
            m_model = m_transform.Find("char");
        }
        return m_model;
    }

    /// <summary>
    /// Uses the mesh bounds scaled by lossyScale and takes the z extent as height. For example, a
    /// bounds z of 1.8 at a lossy z of 0.5 gives 0.9. Requires a SkinnedMeshRenderer under "char".
    /// </summary>
    public override void UpdateModelHeight()
    {
        Transform model = m_transform.Find("char");
        if (model)
        {
            Mesh mesh = model.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
            Vector3 size = mesh.bounds.size;
            Vector3 scale = model.lossyScale;
            Vector3 realSize = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z);
            m_modHeight = realSize.z;
        }
    }

	public override float GetNormalAtkDis()
	{
		return m_data.GetNormalAtkDis();
	}

	public override float GetSkillAtkDis()
	{
		return GetAtkDis();
	}

	//获取攻击距离
	public override float GetAtkDis()
	{
		float attackDis = 0.2f;
		SkillItem skill = GetCanUseSkill ();
		if (skill != null) {
			attackDis = skill.GetRange() / 100f;
		} else {
			attackDis = m_atkCollider.radius + m_atkCollider.center.z;
		}

		return attackDis;
	}

	/// <summary>
	/// Returns the ground point (y 0.02) for a skill's warning marker. Candidates come from
	/// face_type, and unless the range type is LINE5 the nearest one within range is auto-aimed.
	/// Failing that, the point is range ahead for move-direction launches or the unit's own spot
	/// otherwise.
	/// </summary>
	public override Vector3 SkillDefaultWarningDir (int skillId)
	{
		Vector3 dir = Vector3.zero;

		//-------------------------------------------- 1 准备敌人列表
		
		SkillItem skillIt = GetSkillBySkillId (skillId);
		if (skillIt == null) {
			Debug.LogError("skillID = "+skillId+"Error!!!", this);
			return Vector3.zero;
		}

		//1.1 输入类型，相关性，作用对象
		Config config = Game.skillConfigs.GetConfigByID (skillIt.data.editor_config_id);
		float kSkillRange = skillIt.data.range_R / 100f;
		
		//1.2 对象列表
		List<Transform> pTarList = new List<Transform> ();
		int kFaceType = skillIt.data.face_type;
		// Face type 0 leaves the list empty, so the input direction is always used.
		if( kFaceType == 0 )
		{
			//正前方扇形
		}
		else if( kFaceType == 1 )
		{
			//敌人
			List<Enemy> kList = EnemyCtrl.instance.GetExistingEnemies();
			for( int i = 0; i < kList.Count; ++i )
			{
				pTarList.Add(kList[i].transform);
			}
		}
		else if( kFaceType == 2 )
		{
			//队友
			Player pTar = ObjectManager.myPlayer;
            // Allies are the local player and general, excluding dead ones and this unit itself.
            if (!pTar.IsDead() && pTar.transform != this.transform)
			{
				pTarList.Add(pTar.transform);
			}

			pTar = ObjectManager.myGeneral;
            if (!pTar.IsDead() && pTar.transform != this.transform)
			{
				pTarList.Add(pTar.transform);
			}
		}
		else
		{
			Debug.LogError("请检查skill表技能"+skillId+"中face_type项", this);
		}

		//-------------------------------------------- 2 是否自动吸附

		//2.2 默认警告线朝向
		bool bUseInput = true;
		int kTarNum = pTarList.Count;
		if (skillIt.data.range_type != (int)enAttackRangeType.AART_LINE5 && kTarNum > 0) 
		{
			Vector3 pos = GetCurPos();
			Vector3 kProPos = Vector3.zero;
			float kMinDis = kSkillRange;//初始化一个最大值，dist<kMinDis为检查条件
			Transform pAutoTar = null;//最后吸附的目标
			for (int i = 0; i < kTarNum; ++i) 
			{
				//2.2.1 计算目标方位角是否小于5度
				float kAngle = Vector3.Angle(m_transform.forward,pTarList[i].position - pos);
				// A candidate within 5° of the facing stops the search and resets the minimum, so
				// the current facing is kept even if a nearer target was already found.
				if( kAngle < 5.0f )
				{
                    kMinDis = kSkillRange;
					Debuger.LogError("angle < 5f");
					break;
				}

				//2.2.2 计算目标距离，找到最近的，用以吸附
				float kTmpDist = Vector3.Distance (pTarList[i].position, pos);
				// With range 3 and targets at 2.0 and 1.5, the second becomes the aim.
				if(kTmpDist < kMinDis)
				{
					kMinDis = kTmpDist;
					kProPos = pTarList[i].position;
					pAutoTar = pTarList[i];
				}
			}

			if(kMinDis < kSkillRange)
			{
				dir = kProPos;
				dir.y = 0.02f;
				bUseInput = false;
				// The look target has y forced to 0.02; m_curDir then takes the forward vector
				// with y zeroed so it stays horizontal.
				m_transform.LookAt(dir);
				Vector3 kTurn = m_transform.forward;
				kTurn.y = 0;
				m_curDir = kTurn;
			}
		}

		//2.3 不吸附，输入朝向
		if (bUseInput) 
		{
			if(config.m_objType == (int)enLaunchType.LAUNCHTYPE_MOVEDIR)
			{
				dir = m_transform.position + m_transform.forward * kSkillRange;
				dir.y = 0.02f;
			}
			else
			{
				//以自己为中心的情况
				dir = m_transform.position;
				dir.y = 0.02f;
			}
		}

		return dir;
	}

    public void SwingStart()
    {
        HeroSounds.Instance.PlaySwingSound(this);
    }

    public override void ShowBornAnim(EventDelegate.Callback finishCb)
    {
        // No animation; the callback runs at once.
        if (finishCb != null)
            finishCb();
    }

    public override void SetShadow()
    {
        base.SetShadow();
    }

    public override void HideShadow()
    {
        base.HideShadow();
        if (m_arrowShadow != null) {
            PrefabManager.Instance().Despawn(m_arrowShadow);
            m_arrowShadow = null;
        }
    }

	public void SuperSkillHit()
	{
		// Moves the fog and splash effects to the unit and fires them, then resets the camera.
		base.GetComponent<NormalAtkBase>().m_rotfogScript.transform.position = GetCurPos();
		base.GetComponent<NormalAtkBase>().m_rotfogScript.RotfogOn(4f, 5f, 80, 8, 2f);
		Ef_splash splash = base.GetComponent<NormalAtkBase> ().m_splashScript;
		splash.gameObject.GetComponent<Ef_Shake> ().enabled = true;
		splash.m_attackRising = true;
		splash.transform.position = GetCurPos();
		splash.SplashOn (true, 0.07f, 0f);
		CamMove.instance.ResetCam();
	}

	// for pvp
	public void SetPvpCollider(bool enable){
		if (!LevelData.IsPVPMode)
			return;

		if (m_pvpCollider != null) 
			m_pvpCollider.enabled = enable;
	}

    public void SetModelScale(float value)
    {
        m_data.GetBufferController.SetModelScale(value);
    }

    /// <summary>
    /// Copies the first attribute entry into the shared m_curAttributeData, or resets it when the
    /// list is empty; every call overwrites the same object.
    /// </summary>
    protected override AttributeData GetAtkAttributeData()
    {
        List<AttributeData> dataList = heroData.GetAttributeData();
        if (dataList.Count > 0) {
            m_curAttributeData.Copy(dataList[0]);
        } else {
            m_curAttributeData.Init();
        }
        return m_curAttributeData;
    }

	protected override void LoginEventOnSP(DelOnPropChange method, float cur, float max)
	{
		eventOnSp += method;
		// Calls the new listener at once with a change of 0 so it starts with the current value.
		method(cur, 0, max);
	}

	protected override void EventOnSP( float cur, float addValue, float max)
	{
		if (eventOnSp != null) 
		{
			eventOnSp(cur, addValue, max);
		}
	}

    protected override void Update()
    {
        // The timer advances only while a listener is attached, and each frame the listener
        // receives the accumulated total.
        if (eventUnderAtkDis != null) {
            underAtkDisTime += Time.deltaTime;
            eventUnderAtkDis(underAtkDisTime);
        }
        base.Update();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Dead units ignore trigger hits.
        if (IsDead())
            return;

		ProcessHit(other.transform);
    }

	public override bool OnHp(int hp)
	{
		bool ret = base.OnHp (hp);
		return ret;
	}

	/// <summary>
	/// Only SP already at or below zero blocks a cost. With 5 SP, a cost of -20 still passes and is
	/// added to the property.
	/// </summary>
	public virtual bool OnSp(int sp)
	{
		float curSp = m_data.getCurPro((int)GlobalDef.NewHeroProperty.PRO_SP);
		
		if (curSp <= 0 && sp < 0)
		{//需要消耗
			return false;
		}
		
		if (!bUnlimitedSp)
		{
			float kNewSp = AddToProp(GlobalDef.NewHeroProperty.PRO_SP, sp, true ,true);
		}
		return true;
	}

    public bool CheckSp()
    {
        // True only while SP is above zero.
        float curSp = m_data.getCurPro((int)GlobalDef.NewHeroProperty.PRO_SP);
        if (curSp <= 0)
            return false;    
        return true;
    }

	public override bool OnHit(int hp, GlobalDef.enHitType type, Character attacker, bool isSkill)
    {
        // In the listed dungeons, damage is quartered with integer division once HP drops below
        // half: 103 becomes 25.
        if((LevelData.curDungeonId >= 360001 && LevelData.curDungeonId <= 360007) || LevelData.curDungeonId == 399102)
        {
            float hp_now = heroData.getCurPro((int)GlobalDef.NewHeroProperty.PRO_HP);
            float hp_max = heroData.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_HP);
            float hp_rate = hp_now / hp_max;
            if(hp_rate < 0.5f)
            {
                hp = hp / 4;
            }


        }        
		bool kIsLive = base.OnHit(hp, type, attacker, isSkill);
        if(LevelData.IsPVPMode){
            // In PVP the same damage, negated, drains the damage-body property.
            OnDamBody(-hp);
        }
		if(!kIsLive)
		{
			OnDead();
		}
        // Returns true even on death; death is detected from the base result.
        return true;
    }

    /// <summary>
    /// Checks the stone cost first, then the base cooldown check, and only after that spends
    /// stones. Casting pins the body with drag and mass of 200 until OnCancelSkill restores it.
    /// </summary>
    public virtual bool OnSkill(int skillId)
    {

        SkillItem pSkillData = GetSkillBySkillId(skillId);
        if (pSkillData == null)
            return false;

        if (!SkillCtrl.instance.HasStone(pSkillData.data.costSkillStone))
            return false;
        
		//验证父类技能是否可用（CD）
		//无延迟释放
		bool isSkillSuccess = base.OnSkill(skillId);

        if (!isSkillSuccess)
            return false;

        // Short-circuit: with the super-hero buff CostStone is never called, so no stones are
        // spent.
        if (m_data.HasBuffState( (int)GlobalDef.enBuffState.BUFF_STATE120_SUPER_HERO) == false && SkillCtrl.instance.CostStone(pSkillData.data.costSkillStone) == false)
        {
            return false;
        }

        CancelAtk();

        m_rigidbody.drag = 200;
        m_rigidbody.mass = 200;
        m_rigidbody.AddForce(Vector3.zero);

		return isSkillSuccess;
    }

	public override void OnCancelSkill()
	{
        ResetRigidBody();
	}

    public override bool OnDead()
    {
        base.OnDead();
        HeroSounds.Instance.PlayDieSound(this);
        m_stateMgr.SetCurActionState(enStat.STAT_ACTION_DEAD);

		//pvp entrapment
		SetPvpCollider(false);
        return true;
    }

    public void JumpToPos(Vector3 pos)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("pos", pos);
        dict.Add("aniName", "change_in");

        // The revive state receives the target position and the entry animation name through the
        // dictionary keys.
        m_stateMgr.SetCurActionState(enStat.STAT_ACTION_REVIVE, dict);
    }

    public void EventCheckSkill(enStat state, Dictionary<string, object> dict)
    {
        if (eventCanUseSkill != null)
        {
            bool bResult = true;
            // Relies on the skill states being contiguous in the enum, from SKILL_0 to SKILL_EX2.
            bool inSkill = state >= enStat.STAT_ACTION_SKILL_0 && state <= enStat.STAT_ACTION_SKILL_EX2;
            if (state == enStat.STAT_ACTION_DEAD || inSkill || state == enStat.STAT_ACTION_REVIVE)
            {
                bResult = false;
            }
            eventCanUseSkill(bResult);
        }
    }

    public virtual void OnDamBody(int damage)
	{
		if (damage != 0)
		{
			float oldDamBody = GetDataCurPro((int)GlobalDef.NewHeroProperty.PRO_DAM_BODY);
			float maxDamBody = GetDataMaxPro((int)GlobalDef.NewHeroProperty.PRO_DAM_BODY);
		}
		
		bool isJustDamed = false;

        float curDamBody = GetDataCurPro((int)GlobalDef.NewHeroProperty.PRO_DAM_BODY);
		// Adds damage (negative for hits) to the damage-body property. Only a change from positive
		// to zero or below triggers the break: 30 with -40 triggers, while 0 with -40 does not
		// trigger again.
		float newDamBody = AddToProp(GlobalDef.NewHeroProperty.PRO_DAM_BODY,damage,true,true);

        if (curDamBody > 0 && newDamBody <= 0)
        {
            RelieveDamBodyFx();
            // 每个增加的霸体攻击值在加成持续时间过后恢复到原始值
            int damageTime = StaticGlobal_parameter.Instance().getInt(850076, "parameter");
            // The refill delay is read as whole seconds from a global parameter.
            Invoke("ResetDamBodyTimeCallback", damageTime);
        }
    }

    private void RelieveDamBodyFx()
    {
        // Invoke runs on scaled time, so at the 0.24 scale the 0.2 s restore takes about 0.83 s of
        // real time.
        Invoke("DamBodyFxCallback", 0.2f);
        PrefabManager.Instance().Spawn("ef_other_batidun", m_transform.position, Quaternion.identity);
        GameCtrl.SetTimeScale(0.24f);
        Dictionary<string, object> dict = new Dictionary<string, object>();
        enStat resultState = enStat.STAT_ACTION_HIT;
        dict.Add("down_hight", 1);
        // Forces a hit reaction with a knock-down height of 1.
        SetCurActionState(enStat.STAT_ACTION_HIT, dict);
    }

    private void DamBodyFxCallback()
    {
        CancelInvoke("DamBodyFxCallback");
        GameCtrl.RecoverTimeScale();
    }

    private void ResetDamBodyTimeCallback()
    {
        CancelInvoke("ResetDamBodyTimeCallback");
        // Refills the damage-body property to its maximum once the delay ends.
        SetToProp(GlobalDef.NewHeroProperty.PRO_DAM_BODY, GetDataMaxPro((int)GlobalDef.NewHeroProperty.PRO_DAM_BODY), true, true);
    }
    
    /// <summary>
    /// Toggles the whole GameObjects of both trigger children, whereas SetAtkCollision only toggles
    /// the collider component; missing children are skipped.
    /// </summary>
    public void SetAtkColliderEnable(bool enable)
    {
        Transform aAtkCollider = myTransform.FindChild("AtkCollider");
        if (aAtkCollider)
        {
            aAtkCollider.gameObject.SetActive(enable);
        }
        Transform aSearchNearCollider = myTransform.FindChild("SearchNearCollider");
        if(aSearchNearCollider)
        {
            aSearchNearCollider.gameObject.SetActive(enable);
        }
    }
}
