/*
 * Drives an enemy character: Awake gives it a MonsterData, and Init/setTemplateID configure it
 * from a template ID, animation speeds and a cached attack distance. Hits flow through OnHit,
 * which retargets, applies invincibility and absorption, counts combos, shows damage numbers and a
 * brief hit-flash, and may call OnDead. Death hides the model, then spawns a darken effect or
 * corpse pieces, plus drops, experience and blood. The pooled HP bar is created lazily and
 * refreshed on HP changes. Scripted behaviours (chase then attack, grab, hit-fly, cinematic death)
 * coordinate through the shared bUpdate flags and action states.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : Character 
{
	/// <summary>
	/// Multiplier in UpdateModelHeight that turns a mesh bound into m_height.
	/// </summary>
	const float MODEL_H_FAC = 1.5f;
	/// <summary>
	/// Pooled HP bar, spawned on the first CreateHpBar and returned to the pool and nulled by
	/// DestroyHpBar.
	/// </summary>
	protected Hp_bar	script_hpbar = null;
	protected float 	HP_BAR_W = 0.05f;
	protected float 	HP_BAR_H = 0.01f;
	protected float 	HP_BAR_OFF = 0.03f;
	protected float 	HP_BAR_OFF_Z = -0.02f;
	
	/// <summary>
	/// Attack distance in world units, set by GetAtkDis as skill range divided by 100.
	/// </summary>
	private float		fistSkillAtkDis = -1;
	/// <summary>
	/// Recomputed on every CreateHpBar and reused by UpdateHpBar, so the bar keeps the height it
	/// had when last shown.
	/// </summary>
	private float 	hpbar_height = 0;
	
	private Vector3 	deadpos = Vector3.zero;
	/// <summary>
	/// Lifts the darken-death effect slightly above the enemy's position.
	/// </summary>
	private Vector3		offY = new Vector3(0,0.05f,0);
	
	/// <summary>
	/// Consumed by GetCanUseSkill, which clears it after one special pick.
	/// </summary>
	private bool bFirstAtk = false;
	
	private int deadModType = 0;
	
	/// <summary>
	/// These two gate the chase update delegates; AtkPlayer and HitFlyByMyPlayer clear them so a
	/// running delegate stops moving the enemy.
	/// </summary>
	private bool bUpdateWalk2MyPlayer = true;
	private bool bUpdateRun2MyPlayer = true;
	/// <summary>
	/// Set when a grab succeeds and cleared when OnHit leads to OnDead.
	/// </summary>
	private bool bDeadForGrab = false;
	
	[SerializeField]
	private bool	bCanBeGrabed = true;
	
	[SerializeField]
	private GameObject		bomberWarning;

	protected override void Awake()
	{
		base.Awake();
		// Base setup runs first; subclasses can override InitEnemyAwake to supply their own data
		// object.
		InitEnemyAwake();
	}
	
	protected virtual void InitEnemyAwake()
	{
		m_data = new MonsterData();
		m_data.InitBuffController(this);
		m_unitType = enCharacterType.CHAR_TYPE_ENEMY;
	}

	protected override void Start () 
	{
		base.Start();
	}
	
	protected override void Update()
	{
		base.Update();
		UpdateOutofCameraHint();
	}
		
	protected virtual void OnEnable()
	{
		// Monsters come back with their collider off; EnableCollider turns it on again.
		if(IsMonster()) SetColliderEnabled(false);
		// A dead enemy that is re-enabled skips the idle animation and shadow.
		if( !IsDead() )
		{
			PlayAnimationByName("idle", false);
			ShowShadow();
		}
	}
	
	public override void Init(object[] parm = null)
	{	
		base.Init(parm);
		if(parm!=null)
		{	
			if(parm.Length>0)
			{	
				int id = (int)(parm[0]);
				setTemplateID(id);
			}
			if(parm.Length>1)
			{
				Vector3 originPos = (Vector3)(parm[1]);
				SetOriginPos( originPos );
			}
		}
		
		// Every Init hides the bomber warning and returns control to AI with a reset state.
		HideBomberWarning();
		m_stateMgr.SetCurControlState(enStat.STAT_CONTROL_AI, null);
		m_stateMgr.ResetState();
	}
	
	public override void InitComponent()
	{
		// Adds a new Skill component on each call and caches Unity's legacy component shortcuts.
		m_scriptSkill = gameObject.AddComponent<Skill>();
		
		m_rigidbody = rigidbody;
		m_animation = animation;
		m_collider = collider;
		
		UpdateModelHeight();
		
		// Falls back to a second bone name; m_bip01 stays null if neither exists.
		m_bip01 = m_transform.Find("Bip01");
		if(m_bip01 == null){
			m_bip01 = m_transform.Find("Bone_pelvis");
		}
	}
	
	public override bool setTemplateID(int _id)
	{
		bool result = base.setTemplateID(_id);
		m_data.parseData(_id);
		// This override ignores both arguments and only adjusts the skill clip for one resource
		// name.
		SetAnimation(1, 1);
		
		// One speed, read with an empty key, is applied to all eight listed clips.
		float animSpeed = m_data.GetAnimSpeed("");
		SetAnimationSpeed("walk", animSpeed);
		SetAnimationSpeed("run", animSpeed);
		SetAnimationSpeed("idle", animSpeed);
		SetAnimationSpeed("attack", animSpeed);
		SetAnimationSpeed("behit", animSpeed);
		SetAnimationSpeed("bomb_start", animSpeed);
		SetAnimationSpeed("bomb_idle", animSpeed);
		SetAnimationSpeed("dead", animSpeed);
		
		// Clearing the cache makes GetAtkDis recompute from the new template's skills.
		fistSkillAtkDis = -1;
		GetAtkDis();
		
		// The base result is discarded, so this always returns true.
		result = true;
		return result;
	}
	
	
	public override bool  SetAnimation(int weaponType, int aniPoolType)
	{
		if("mon_bishoubing_s1" == m_data.GetResName())
		{
			m_animation["skill"].speed = 0.5f;
		}
		return true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Trigger contacts count as hits only while the enemy can be attacked.
		if(CanBeAtk())
		{
			ProcessHit(other.transform);																
		}
	}
	
	public override Transform  GetMod()
	{
		// Looks up the child "mon", then "mod", and caches the result in m_model.
		if(m_model == null)
        {
            m_model = m_transform.Find("mon");
			if (m_model == null)
            	m_model = m_transform.Find("mod");
        }
		
		return m_model;
	}
	
	public override void UpdateModelHeight()
	{
		// With no renderer, m_height keeps its previous value. Example: mesh x size 0.1, lossy y
		// scale 1, local y scale 1 gives 0.1 * 1 * 1.5 * 1 = 0.15.
		if(render)
		{	
			Mesh mesh = render.sharedMesh;
			Vector3 meshSize = mesh.bounds.size;
			Vector3 resScale = m_transform.lossyScale;							//这里用lossyscale， 预制体的编辑器内的scale会与实际scale会变化，lossyscale是scale值的一种累乘（修改过），不会变化，可以用来计算。
			float meshScale = this.render.transform.localScale.y;
			float h = meshSize.x * resScale.y * MODEL_H_FAC * meshScale;		//use x scale, for bishoubing is Z-UP
			m_height = h;
		}
	}

	//出生时，怪物从屏幕下方窜出
	public override void ShowBornAnim(EventDelegate.Callback finishCb)
	{
		MyPlayer player = Game.myPlayer;
		if(player)
		{
			m_transform.LookAt(player.myTransform);
		}
		Vector3 originPos = m_originPos;
		// Starts one model height below the origin and tweens back up over 0.6 s; for example,
		// origin y 0 and height 0.15 start at y -0.15.
		originPos.y-=m_height;
		float t = 0.6f;

		SetCurPos(originPos);
		TweenPosition tp = TweenPosition.Begin(m_gameObject, t, m_originPos);
		if(finishCb != null)
		{	
			tp.SetOnFinished(finishCb);
		}
	}
	
	public override void ShowHpBar()
	{
		if(bHasHpBar && !IsDead())
		{	
			CreateHpBar();
			
			this.script_hpbar.Show();
		}
	}
	
	protected virtual float GetHpBarHeight()
	{
		// For example, a height of 0.15 puts the bar at 0.18.
		return m_height + HP_BAR_OFF;
	}
	
	private void CreateHpBar()
	{
		hpbar_height = GetHpBarHeight();
		
		if( this.script_hpbar == null)
		{
			Transform sp = PrefabManager.Instance().Spawn("hp_bar");
			Vector3 hpPos = base.transform.position;
			hpPos.y += hpbar_height;
			sp.position = hpPos;
			this.script_hpbar = sp.GetComponent<Hp_bar>();
		}
		
		script_hpbar.owner = this.m_transform.name;
		script_hpbar.Init(new Vector2(HP_BAR_W,HP_BAR_H), true);
		int curPro = (int)m_data.getCurPro( (int)enProType.pro_curHp);
		int maxPro = (int)m_data.getMaxHP();
		
		// The same call appears in UpdateHpBar with -1 instead of 0 as the fifth argument.
		this.script_hpbar.Damaged(maxPro, curPro, m_transform, hpbar_height, 0, HP_BAR_OFF_Z);
	}
	
	public override void HideHpBar()
	{
		if(script_hpbar != null)
		{	
			script_hpbar.Hide();
		}
		else
		{
			// A missing bar is only logged.
			Debug.Log("HP_Bar is null", gameObject);
		}
	}
	
	public override void DestroyHpBar()
	{
		if(script_hpbar != null)
		{	
			PrefabManager.Instance().Despawn(script_hpbar.transform);
			script_hpbar = null;
		}
	}
	
	private void UpdateHpBar()
	{
		if(this.script_hpbar != null)
		{		
			int curPro = (int)m_data.getCurPro( (int)enProType.pro_curHp);
			int maxPro = (int)m_data.getMaxHP();
			this.script_hpbar.Damaged(maxPro, curPro, m_transform, hpbar_height, -1, HP_BAR_OFF_Z);
		}
	}
	
	public override SkillItem GetCanUseSkill()
	{
		int skillCount = m_data.GetSkillCount();
		// A template with zero skills also takes the else branch and asks for index range (0, 0).
		if(skillCount > 1)
		{
			if(bFirstAtk)
			{
				bFirstAtk  = false;
				return m_data.GetCanUseSkill(1, 2);	//首次攻击为特殊攻击
			}
			else
			{
				return m_data.GetCanUseSkill(0, 1);		//普通攻击
			}
		}
		else
		{
			return m_data.GetCanUseSkill(0, 0);			//单一技能, 只有1个普攻
		}
	}


	public override bool OnHit(int hp, GlobalDef.enHitType type, Character attacker, bool isSkill)
	{
		// Attendant damage is accumulated before invincibility and absorption, so the raw amount
		// is counted.
		if(attacker != null && attacker.IsAttendant())
		{
			m_generalDamage += hp;
		}

		// Strike-back retargeting happens before invincibility zeroes hp, so even blocked hits
		// retarget.
		if(hp > 0 && bStrikeBack)						//被点击后攻击
		{
			ChangeTarget(attacker, false);					//自动攻击被击者
		}
		if(m_data.HasBuffState((int)enBuffVal.BUFF_INVINCIBLE))
		{
			hp = 0;
		}
		hp = m_data.GetBufferController.AbsorbDamage(hp);
		// add combo count on hit
		if(!isSkill && attacker is MyPlayer )
		{
			if(m_unitType == enCharacterType.CHAR_TYPE_ENEMY || m_unitType == enCharacterType.CHAR_TYPE_BOSS)
			{		//士兵或Boss
				ComboCtrl.instance.AddCombo(1);
			}
		}
		OnSetHitColor();

		// A false result from the base call, with bNeedOnDead set and bDarkenDeath clear, triggers
		// OnDead below.
		bool ret = base.OnHit(hp, type, attacker, isSkill);
		
		if( hp!=0 )
		{
			// Positive crit or normal hits go to their HUDs, and other hit types show no number. A
			// negative value shows in the recover HUD with its sign, for example "-5".
			if(hp>0)
			{
				if(type == GlobalDef.enHitType.HIT_TYPE_CRIT)
				{
					this.critHUD.Add( hp.ToString() );
				}
				else if(type == GlobalDef.enHitType.HIT_TYPE_NORMAL)
				{ 
					this.normalHUD.Add( hp.ToString() );
				}
			}
			else
			{
				this.recoverHUD.Add( hp.ToString() );
			}
		}

		if(ret==false && bNeedOnDead && !bDarkenDeath)
		{
			bDeadForGrab = false;
			OnDead();
		}

		// Always returns true, whatever the base returned.
		return true;
	}
	
	public override bool OnHp(int hp)
	{
		bool ret = base.OnHp(hp);
		UpdateHpBar();
		
		return ret;
	}
	
	public virtual void OnSetHitColor()
	{
		if(bUseAttributeTexture || render == null) return;
		
		Material mat = PrefabManager.Instance().GetMaterial("Png/Player/Materials", "Test");
		// The flash material is appended to a copy of the array and assigned back; OnResetHitColor
		// removes it after 0.1 s.
		List<Material> ms = new List<Material>(render.materials);
		
		ms.Add(mat);
		render.materials = ms.ToArray();
		Invoke("OnResetHitColor", 0.1f);
	}
	
	void OnResetHitColor()
	{
		if(render != null)
		{
			List<Material> ms = new List<Material>(render.materials);
			// Each pending Invoke removes one trailing entry, so two hits within 0.1 s add two
			// entries and later remove two.
			ms.RemoveAt(ms.Count - 1);
			render.materials = ms.ToArray();
		}
	}
	
	public override float GetMoveSpeed()
	{
		float speed = m_data.getMaxPro((int)enProType.pro_move_speed);
		// Scaled by the x scale; for example, speed 1.0 at scale 0.8 gives 0.8.
		return speed*m_transform.localScale.x;
	}
	
	public override float GetWalkSpeed()
	{
		float speed = m_data.getMaxPro((int)enProType.pro_walk_speed);
		return speed*m_transform.localScale.x;
	}
	
	public override float GetAtkDis()
	{
		// Cached after the first call. A negative value means not yet computed, and setTemplateID
		// resets it so a template change that alters skill range updates it.
		if(fistSkillAtkDis < 0)
		{
			SkillItem item = GetCanUseSkill();
			// With no usable skill, the cache stays -1, so the next call retries.
			if(item != null)
			{
				float range = item.GetRange();
				// A zero range is logged and replaced by 15, giving 0.15; a range of 50 gives 0.5.
				if(range == 0)
				{
					Debuger.LogError("获取攻击距离 Error ID = " + item.templateID);
					range = 15;
				}
				fistSkillAtkDis = range/100.0f;
				
			}
		}
		return fistSkillAtkDis;
	}
	
	public override bool OnDead()
	{
		bool ret = base.OnDead();
		
		SetCurActionState(enStat.STAT_ACTION_DEAD, null, false, false);
		PlayDeadEffect();
		
		return ret;
	}
	
	public virtual void PlayDeadEffect()					//死亡后调用
	{
		// The preset death type is used once and reset to -1, so later deaths fall back to
		// GetDeadModeType.
		PlayDeadModel(nDeadModelDefault);
		nDeadModelDefault = -1;
		
		ShowDropItem();
		
		ShowDeadBlood();
	}
	
	public void PlayDeadModel(int deadType = -1)
	{		
		Hide();										//死亡后隐藏模型
		
		// The darken death spawns the "an" effect and returns early, so no corpse pieces appear.
		// Toggling it off and on reruns its disable/enable callbacks.
		if(bDarkenDeath)
		{
			bDarkenDeath = false;
			Vector3 posAn = GetCurPos() + offY;
			Transform an = PrefabManager.Instance().Spawn("an", posAn,Quaternion.identity);
			SafeGameObject.SetActiveSafe(an.gameObject, false);
			SafeGameObject.SetActiveSafe(an.gameObject, true);
			return;
		}
		string ainame = GetAnimName("dead");
		// Corpse pieces are only spawned when the flag is set and the character has no dead clip.
		if(bNeedPlayDeadModel && !HasAnimation(ainame))					//非霸王魔身上飞尸体片（无死亡动作的对象飞尸体片）
		{	
			if(deadType == -1)
			{
				deadModType = GetDeadModeType();
			}
			else
			{
				deadModType = deadType;
			}
			
			deadpos = GetCurPos();
			
			Vector3 spScale = m_transform.localScale;				//对于不同的模型大小 需要不同的尸体片大小
			// Bosses use a uniform scale from height: (0.2 / 0.1) * 0.9 = 1.8 for a height of 0.2.
			if( IsBoss() )
			{
				spScale = Vector3.one;
				float defaultHeight = 0.1f;
				spScale *= (m_height/defaultHeight)*0.9f;
			}

			SplitBloodManager.instance.EnemyDeadEffect(this, deadModType, deadpos, GetMainTexture(), spScale, Vector3.zero);
			
			ResetMainTexture();
		}
	}
	
	void ShowDropItem()
	{
		if(!bDropItem)
		{
			return;
		}
		
		Vector3 randomPoint = new Vector3(0.0f,0.0f,0.0f);
		Vector3 randomPoint2 = new Vector3(0.0f,0.0f,0.0f);

		DropItemManager itemManager = DropItemManager.instance;
		// Each drop-creation call below receives the previous call's out point, chaining placement
		// across food, soul and boxes.
		itemManager.AddNum();
		
		LevelDataManager levelDataHandle = LevelDataManager.instance;

		
		// Endless levels give no experience and no boxes.
		if(LevelData.levelType != GlobalDef.LevelType.Endless)
		{
			int exp = m_data.GetExp();
			levelDataHandle.AddExp(exp,true);
		}
		
		int curFoodCount = DropItemManager.instance.GetCurFoodCount();
		
		// A food roll is allowed only while fewer than two foods exist.
		if(curFoodCount < 2) // max 2
		{
			int foodProbability = m_data.GetFoodProbability();
			if(DropItemManager.instance.GetFoodProbability(this.m_TemplateID,foodProbability))
			{
				Transform food = itemManager.CreateFood(randomPoint ,out randomPoint2);
				if(food != null)
				{
					food.position = GetCurPos() + new Vector3(0,0.1f,0);
					randomPoint = randomPoint2;
				}
			}
		}
		
		int dropSoulProbability = m_data.GetSoulProbability();
		if(DropItemManager.instance.GetSkillStoneProbability(this.m_TemplateID,dropSoulProbability))
		{
			Transform sp = itemManager.CreateSp(randomPoint, out randomPoint2);
			if(sp != null)
			{
				sp.position = GetCurPos() + new Vector3(0,0.1f,0);
				randomPoint = randomPoint2;
			}
		}

		if( LevelData.levelType != GlobalDef.LevelType.Endless )
		{
			int dropNum = m_data.GetDropCount();
			for (int i = 0; i<dropNum; i++)
			{
				int itemTempId = m_data.RockDropItem();
				if( itemTempId > 0 )
				{
					Transform box = itemManager.CreateBox(itemTempId, randomPoint, out randomPoint2);
					if(box != null)
					{
						box.position = GetCurPos() + new Vector3(0,0.1f,0);
						randomPoint = randomPoint2;
					}
					
					
					// && binds tighter than ||, so a second box is added for type 1 with the gold
					// bonus or type 2 with the diamond bonus.
					int itemType = StaticDrop.Instance().getInt(itemTempId, "itm_type");
					if(itemType == 1 && VipDataManager.GetDropGoldBonus() || 
					   itemType == 2 && VipDataManager.GetDropDiamondBonus())
					{
						box = itemManager.CreateBox(itemTempId, randomPoint, out randomPoint2);
						if(box != null)
						{
							box.position = GetCurPos() + new Vector3(0,0.1f,0);
							randomPoint = randomPoint2;
						}
					}
				}
			}
		}
	}
	
	void ShowDeadBlood()
	{
		if(GlobalData.battleBlood && bNeedSplitBlood)
		{
			deadpos = m_transform.position;
			Vector3 facedir = Vector3.zero;
			if(target != null)
			{
				// Points away from the target; it stays zero with no target.
				facedir = Vector3.Normalize(GetCurPos() - this.GetTargetPos());
			}
			Transform eb = PrefabManager.Instance().Spawn("split");
			
			
			if(eb != null)
			{
				// The splat is flattened to y = 0 and nudged 0.1 along the facing direction.
				deadpos[1] = 0f;
				Ef_split1 s1 = eb.GetComponent<Ef_split1>();
				if(s1 != null)
				{
					s1.Show();
				}
				eb.position = deadpos + facedir*0.1f;
				eb.rotation = Quaternion.Euler(Vector3.up * Random.Range(0, 360));
			}
		}
	}

	public override void SetTargetTouchPos()
	{
		if(target != null)
		{
			Vector3 tPos = this.GetTargetPos();
			Vector3 mPos = GetCurPos();
			
			float tDist = Vector3.Distance(tPos, mPos);
			float myAtkDis = GetAtkDis();
			// Clamps to attack range; for example, a target 0.5 away with an attack distance of
			// 0.2 puts touchPos 0.2 along the direction.
			if(tDist > myAtkDis)
			{
				Vector3 touchDir = Vector3.Normalize(tPos - mPos) * myAtkDis;
				this.touchPos = mPos + touchDir;
				
			}else
			{
				this.touchPos = tPos;
				
			}
		}
	}
	
	public override void HideMod()
	{
		Transform mod = GetMod();
		if(mod != null)

		{
			SafeGameObject.SetActiveSafe(mod.gameObject, false);

		}
	}

	public override void ShowMod()
	{
		Transform mod = GetMod();
		
		if(mod != null)
		{
			SafeGameObject.SetActiveSafe(mod.gameObject, true);
		}
	}
	
	public void AddEndLessBuff(int step)
	{
		int rstep = 0;
		int lstep = 0;
		// Scans rows 1..num for the first min..max range containing step. Bosses take buff columns
		// 4–6 and others 1–3. With no matching row, nothing is added.
		int num = StaticEver_award.Instance().allID.Length;
		for(int i=0;i<num;++i)
		{
			rstep = StaticEver_award.Instance().getInt(i + 1, "max");
			lstep = StaticEver_award.Instance().getInt(i+1,"min");
			if(step >= lstep && step <= rstep)
			{
				int bufid1 = 0;
				int bufid2 = 0;
				int bufid3 = 0;
				
				if(IsBoss())
				{
					bufid1 = StaticEver_award.Instance().getInt(i + 1, "buffid4");
					bufid2 = StaticEver_award.Instance().getInt(i + 1, "buffid5");
					bufid3 = StaticEver_award.Instance().getInt(i + 1, "buffid6");
				}
				else 
				{
					bufid1 = StaticEver_award.Instance().getInt(i + 1, "buffid1");
					bufid2 = StaticEver_award.Instance().getInt(i + 1, "buffid2");
					bufid3 = StaticEver_award.Instance().getInt(i + 1, "buffid3");
				}
				
				AddBuffByID(bufid1, null, null, step, this);
				AddBuffByID(bufid2, null, null, step, this);
				AddBuffByID(bufid3, null, null, step, this);
				return;
			}
		}
	}
	
	public int Grabed()
	{
		// A preset style is used once; otherwise Random.Range(0, 3) gives 0–2. Army type 2 shifts
		// this to 3–5, and type 3 forces 6.
		if ( myGrabstyleDefalt >= 0 )
		{
			grabstyle = myGrabstyleDefalt;
			myGrabstyleDefalt = -1;
		}
		else
			grabstyle = Random.Range(0, 3);
		
		int army_type = StaticMonster.Instance().getInt(m_TemplateID,"army_type");
		if ( army_type == 2 )
			grabstyle += 3;
		else if ( army_type == 3 )
			grabstyle = 6;
		
		// Buffs are removed and grabstyle changed even if the state change below is refused and -1
		// is returned.
		RemoveAllBuffer(false);
				
		bool ret = SetCurActionState(enStat.STAT_ACTION_GRABED, null, true, false);
		if(ret)
		{
			bDeadForGrab = true;
			return grabstyle;
		}
		return -1;
	}
	
	public void SetSelf2PlayerTarget()
	{
		Game.myPlayer.ChangeTarget(this, true);
	}
	
	public void PlayCinemaDead()
	{
		// A cinematic death forces corpse pieces with type 3 and no drops, without going through
		// OnDead.
		bNeedPlayDeadModel = true;
		bDropItem = false;
		nDeadModelDefault = 3;
		
		ShowDeadBlood();
		CreateCinemaBlood();
		PlayDeadModel(nDeadModelDefault);
	}
	
		private void CreateCinemaBlood( )
	{
		if ( GlobalData.battleBlood )
		{
			Vector3 dir = GetCurPos() - Game.myPlayer.GetCurPos();
			Vector3 pos = GetCurPos() + Vector3.up * 0.1f + myTransform.forward * 0.1f ;
			Quaternion rot = Quaternion.LookRotation(-dir.normalized, new Vector3(0,-1.3f,1));
			Character.PlayGrabedBloodEffect(pos, rot);
		}
		// The sound plays even when battle blood is off.
		HeroSounds.Instance.Blood(Game.myPlayer );
	}

	public void SetJuchuibing()
	{
		// Each of these presets disables movement during normal attacks, switches template, and
		// turns off drops.
		normalAtkEnableMove = false;
		setTemplateID(220123);
		
		bDropItem = false;
	}
	
	public void SetChangjianbing()
	{
		normalAtkEnableMove = false;
		setTemplateID(220086);
		bDropItem = false;
	}
	
	public void EnableCollider()
	{
		SetColliderEnabled(true);
	}
	
	public void DisEnableCollider()
	{
		SetColliderEnabled(false);
	}
	
	public void AtkPlayer()
	{
		SkillItem item = GetCanUseSkill();
		if(item == null) return;
		// Stops the chase delegates before switching to the skill state.
		bUpdateWalk2MyPlayer = false;
		bUpdateRun2MyPlayer = false;
		ChangeTarget(Game.myPlayer, true);
		
		int skillID = item.templateID;
		// The skill state reads the skill ID and the player's current position from these keys.
		Dictionary<string, object> parm = new Dictionary<string, object>();
		parm.Add("skill_id", skillID);
		Vector3 myPlayerPos = Game.myPlayer.GetCurPos();
		parm.Add("skill_touch_pos", myPlayerPos);
		
		enStat skillStat = GetSkillStat(skillID);
		SetCurActionState(skillStat, parm, false, false);
	}
	
	public void Walk2MyPlayer()
	{
		if(Game.myPlayer)
		{
			// Installs the per-frame move delegate, which returns true whether or not it moved.
			SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", new StatDelegate(UpdateWalk2MyPlayer));
			SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
			PlayAnimationByName("walk", false);
			
			bUpdateWalk2MyPlayer = true;
		}
	}
		
	public bool UpdateWalk2MyPlayer()
	{
		if(bUpdateWalk2MyPlayer)
		{
			float walkSpeed = GetWalkSpeed();
			Vector3 walkDir = Game.myPlayer.GetCurPos() - this.GetCurPos();
			
			Move(walkDir.normalized, walkSpeed);
			
			float distance = Vector3.Distance(this.GetCurPos(), Game.myPlayer.GetCurPos());
			// Within 0.15 units it attacks, and AtkPlayer clears the flag so later updates do
			// nothing.
			if(distance < 0.15f)
			{
				AtkPlayer();
			}
		}
		return true;
	}
	
	
	public void Run2MyPlayer()
	{
		if(Game.myPlayer)
		{
			SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", new StatDelegate(UpdateRun2MyPlayer));
			SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
			PlayAnimationByName("run", false);
			
			bUpdateRun2MyPlayer = true;
		}
	}
	
	public bool UpdateRun2MyPlayer()
	{
		if(bUpdateRun2MyPlayer)
		{
			float moveSpeed = GetMoveSpeed();
			Vector3 runDir = Game.myPlayer.GetCurPos() - this.GetCurPos();
			
			Move(runDir.normalized, moveSpeed);
			
			float distance = Vector3.Distance(this.GetCurPos(), Game.myPlayer.GetCurPos());
			if(distance < 0.15f)
			{
				AtkPlayer();
			}
		}
		return true;
	}
	
	public void HitFlyByMyPlayer()
	{
		if(Game.myPlayer)
		{
			// Knocks the enemy back horizontally with a force of 50 away from the player. It
			// disables the collider and chasing, slows the hit-fly clip and marks the enemy
			// invincible.
			SetCurActionState(enStat.STAT_ACTION_IDLE, null, true, false);
			DisEnableCollider();
			
			Vector3 dir = GetCurPos() - Game.myPlayer.GetCurPos();
			dir.y = 0;
			AddRigidBodyForce(dir.normalized * 50);
			
			bUpdateRun2MyPlayer = false;
			bUpdateWalk2MyPlayer = false;
			
			SetAnimationSpeed("behitfly", 0.1f);
			invincible = true;
		}
	}
	
	public override Vector3 SkillDefaultWarningDir(int skillId)
	{
		return touchPos;
	}
	
	public void ShowBomberWarning()
	{
		if(bomberWarning)
		{
			SafeGameObject.SetActiveSafe(bomberWarning, true);
			float size = 0.3f;
			Transform tf = bomberWarning.transform;
			// Only the x and z scales change; y stays as authored.
			Vector3 ls = tf.localScale;
			ls.x = ls.z = size / 0.1556f;
			tf.localScale = ls;
		}
	}
	
	public void HideBomberWarning()
	{
		if(bomberWarning)
		{
			SafeGameObject.SetActiveSafe(bomberWarning, false);
		}
	}
	
	public bool CanBeGrabed()
	{
		return bCanBeGrabed;
	}
	
	public override void ReleaseDataOnDead()
	{
		base.ReleaseDataOnDead();
		// Buffs are also cleared on death.
		RemoveAllBuffer(false);
	}
}
