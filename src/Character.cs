/*
 * Base MonoBehaviour for every combat unit. It holds the unit's CharacterData, a Stat_StateManager
 * added in Awake, an optional behaviour tree, animation, shadow, HUD anchors and hit visuals, and
 * it exposes virtual hooks for subclasses to fill. Incoming attacks enter through ProcessHit,
 * which finds the attacker from the attack collider and drops friendly hits. It then computes
 * damage through FightDamageFormula or through the per-effect skill path, ProcessSkillHit and
 * ProcessEffectHit. Buff scaling follows, and the result goes through OnHit, OnHp and AddToProp,
 * which clamps the property and notifies listeners. The same pass fills shared knockdown fields,
 * which end up as one hit state and one push. The lifecycle runs Awake, then Init to reset
 * per-life state, then OnDead or SetDestroy to notify listeners and release resources.
 */
using System.Collections.Generic;
using UnityEngine;
using ThinksquirrelSoftware.Utilities;
using BehaviorDesigner.Runtime;
public class Character : MonoBehaviour {
	
	/// <summary>
	/// Signature for eventDead subscribers. BaseOnDead passes the dying character and then clears
	/// the subscriber list.
	/// </summary>
	public delegate void DelDead(Character target);

	//buff状态
	public enum BufferState
	{
		Immunization_To_Lethality = 146,	//免疫致命伤害
	}
	[SerializeField]
	public int m_TemplateID = 0;
	
	/// <summary>
	/// m_gameObject and m_transform are cached in Awake. Most methods below use them without null
	/// checks, so they must not run before Awake.
	/// </summary>
	protected GameObject m_gameObject;
	public GameObject myGameObject { get {return m_gameObject;} }
	
	protected Transform m_transform;
	public Transform myTransform { get {return m_transform;} }
	
	/// <summary>
	/// m_originTex is captured in Start and is the texture that ResetMainTexture restores after an
	/// attribute tint.
	/// </summary>
	protected Texture m_originTex = null;
	
	[SerializeField]
	protected Character m_target;
	public Character target {  //AI 可选的攻击目标 不应该是角色所持有，是逻辑所持有
		get { return m_target; }
		set { m_target = value; }
	}
	
	/// <summary>
	/// With bForce the target is replaced unconditionally. Otherwise the change needs m_data to be
	/// present and buff state 127 to be absent, so that buff keeps the current target in place.
	/// </summary>
	public void ChangeTarget(Character newTarget, bool bForce = false)
	{
		if(bForce)
		{
			target = newTarget;
		}
		else if(m_data != null && !m_data.HasBuffState(127))
		{
			target = newTarget;
		}
	}
	
	/// <summary>
	/// Reads target.m_transform directly, so it requires a non-null target.
	/// </summary>
	public Transform targetTransform {
		get { return target.m_transform; }
	}
	
	public CharacterData m_data = null;
	public Stat_StateManager m_stateMgr = null;
	
	protected Transform m_shadow = null;
	
	public Character followTarget {get;set;}  //跟随AI 跟随目标
	public Vector3 wayPointPos {get;set;} //路径点坐标
	
	protected Vector3 m_baseScale {get;set;}
	
	public Animation m_animation { get;set; }
	protected Rigidbody m_rigidbody { get;set; }
	protected Collider m_collider { get;set; }
	protected AudioSource m_audio {get;set;}
	protected Renderer m_render {get;set;}
	
	public Transform m_bip01  {
		get;set; }
	public Vector3 m_curDir  {
		get;set; }
	public Skill m_scriptSkill {get; set;}
	public bool IsSkilling {get;set;}
	public int CurSkillID {get;set;}
	public bool canDodgeCurSkilling {get;set;}

	public enCharacterType m_unitType {get;set;}
	public bool IsPlayer(){return m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER;}
	public bool IsAttendant(){return m_unitType == enCharacterType.CHAR_TYPE_ATTENDANT;}
	public bool IsMonster(){return m_unitType == enCharacterType.CHAR_TYPE_ENEMY;}
	public bool IsBoss(){return m_unitType == enCharacterType.CHAR_TYPE_BOSS;}
	public bool IsBuild(){return m_unitType == enCharacterType.CHAR_TYPE_BUILD;}
	public bool IsConvoy(){return m_unitType == enCharacterType.CHAR_TYPE_CONVOY;}
	public bool IsEnemyPlayer(){return m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER;}
	public bool IsEnmeyAttendant(){return m_unitType == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT;}


	
	/// <summary>
	/// The camera visibility test runs only when the counter exceeds this value, which is once
	/// every 61 calls of UpdateOutofCameraHint rather than every frame.
	/// </summary>
	private const int HINT_TICK_MAX = 60;
	public bool bNeedShowOutofCameraHint {get;set;} 
	
	/// <summary>
	/// Only monsters take part in the off-screen hint. Other types leave bNeedHint false, and
	/// UpdateOutofCameraHint then does nothing for them. The delay starts at needHintTime1, and
	/// Game.mainCamera is cached here, so the camera must already exist for the visibility test to
	/// ever report true.
	/// </summary>
	public void InitOutofCameraHint(){
		bNeedHint = IsMonster();
		if(bNeedHint){
			tmpHintTime = 0;
			hintTick = 0;
			needHintTime = needHintTime1;
			m_bShowHint = false;
			m_bHasInCamera = false;
			m_mainCamera = Game.mainCamera;
			m_bInCamera = CheckInCamera();
		}
		
        
	}
	
	public Vector3 circleWarningPos = Vector3.zero;
	public float circleWarningRaduis;
	
	/// <summary>
	/// Seconds spent off screen while no sign is shown. It is reset when the sign is hidden, so
	/// each absence is timed from zero.
	/// </summary>
	private float tmpHintTime = 0;
	private int hintTick = 0;
	/// <summary>
	/// needHintTime1 is the delay for a monster that has never been on screen. CheckInCamera
	/// switches the delay to needHintTime2 the first time it sees the monster in view.
	/// </summary>
	public float needHintTime1 = 2.0f;
	public float needHintTime2 = 2.0f;
	private float needHintTime;
	
	
	private bool bNeedHint = false ;
	/// <summary>
	/// Toggled by StartAI and EndAI, so the hint only advances while the AI runs. InitAI leaves it
	/// false.
	/// </summary>
	private bool m_bEnableShowHint = true;
	private bool m_bShowHint = false;
	
	private bool m_bInCamera;
	private bool m_bHasInCamera;
	private Camera m_mainCamera;
	
	/// <summary>
	/// Inside means viewport x and y strictly between 0 and 1 and, for a perspective camera, z &gt;
	/// 0. For example, viewport (0.5, 0.5, -3) is behind a perspective camera and counts as
	/// outside. With no camera the result is false. The first inside result also switches the delay
	/// to needHintTime2 and latches m_bHasInCamera.
	/// </summary>
	private bool CheckInCamera(){
		bool isInCamera = false;
		if(m_mainCamera != null){
			Vector3 viewPoint = m_mainCamera.WorldToViewportPoint(myTransform.position);
			isInCamera = (m_mainCamera.isOrthoGraphic || viewPoint.z > 0) && viewPoint.x>0 && viewPoint.x <1 && viewPoint.y>0 && viewPoint.y <1;
		}

			
		if(isInCamera){
			needHintTime = needHintTime2;
			m_bHasInCamera = isInCamera;
		}
		return isInCamera;
		
	}
	
	/// <summary>
	/// Does nothing unless a sign is showing. Resetting the timer makes the full delay apply again
	/// on the next absence.
	/// </summary>
	public void EndOutofCameraHint(){
		if(m_bShowHint){
			tmpHintTime = 0;
			m_bShowHint = false;
			if(UISignCtrl.instance){
				UISignCtrl.instance.HideEnemySign(m_transform);
			}
			
		}
	}
	
	/// <summary>
	/// Meant to be called every frame. The cached m_bInCamera changes only on the periodic check,
	/// and a flip to inside hides an active sign. While the cache says outside and no sign is
	/// shown, deltaTime accumulates. With a delay of 2 and 0.5 s frames, the sign appears on the
	/// fifth frame, when the total of 2.5 exceeds 2. Once the sign is shown the timer stops
	/// growing.
	/// </summary>
	public void UpdateOutofCameraHint(){
		if(bNeedHint && m_bEnableShowHint){
			hintTick ++;
			if(hintTick > HINT_TICK_MAX){
				hintTick = 0;
				bool isInCamera = CheckInCamera();
				if(this.m_bInCamera != isInCamera){
					m_bInCamera = isInCamera;
					if(isInCamera && m_bShowHint){
						EndOutofCameraHint();
					}
				}
			}
			
			if(!m_bInCamera && !m_bShowHint ){
				tmpHintTime += Time.deltaTime;
				if(tmpHintTime > needHintTime){
					m_bShowHint = true;
					if(UISignCtrl.instance){
						UISignCtrl.instance.ShowEnemySign(m_transform);
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Per-hit scratch state. m_down, m_downHight, m_downHigher, m_higherhit and m_atkForce are
	/// written by ProcessHit, ProcessNormalAtk and ProcessEffectHit during one hit, then read at
	/// the end of ProcessHit to choose the reaction and the push.
	/// </summary>
	private bool m_down = false;
	private bool m_downHight;
	private bool m_downHigher; //下挑
	private bool m_higherhit;
	private float m_atkForce;
	/// <summary>
	/// Damage of the hit being processed. ProcessEffectHit fills it for skill hits, and ProcessHit
	/// scales it before passing it to OnHit.
	/// </summary>
	private int m_curDamage = 0;
	/// <summary>
	/// Zeroed in Init. GetGeneralDamagePercent divides it by max HP.
	/// </summary>
	protected int m_generalDamage = 0;
	
	public bool m_handMovement = false;
	/// <summary>
	/// True for m_endureTime seconds after a player-type unit starts a hit reaction. While it is
	/// set, ProcessHit strips knockdown and push. m_endureTime is read from the global parameter
	/// table in Init.
	/// </summary>
	private bool m_isCurEndure = false;
	private float m_endureTime;
	
	private bool m_bEnableDodge = true;
	public bool EnableDodge{
		get{
			return m_bEnableDodge;
		}
		set{
			m_bEnableDodge = value;
		}
	}
	private bool m_bEnableHurt = true;
	public bool EnableHurt{
		get{
			return m_bEnableHurt;
		}
		set{
			m_bEnableHurt = value;
		}
	}
	
	private Transform mHUDPos = null;
	public bool GMAttackOn = false;
	//判断是后跳动伤害还是暴击伤害
	private GlobalDef.enHitType m_curHitType;
	protected float m_modHeight;
	[SerializeField]
	protected Transform myModel;  //特效显示用模型
	[SerializeField]
	protected Transform  m_model ; //碰撞用模型
	private SkinnedMeshRenderer mRender;
	protected float m_height;
	/// <summary>
	/// Created lazily as a child named "hudPos" on first access. The local offset is m_height
	/// divided by the world y scale, so the world height equals m_height. For example, m_height 2
	/// with lossyScale.y 2 gives a local y of 1. The offset is fixed at creation, so later scale or
	/// height changes do not move it.
	/// </summary>
	protected Transform hudPos{
		get{
			if(mHUDPos == null){
				mHUDPos = KMTools.AddGameObj(m_gameObject).transform;
				mHUDPos.name = "hudPos";
				float offsetY = GetMyHUDPosY();
				
				
				mHUDPos.localPosition = new Vector3(0, offsetY, 0);
			}
			return mHUDPos;
		}
	} 
	
	protected virtual float GetMyHUDPosY() {
		return m_height / m_transform.lossyScale.y;
	}
	
	/// <summary>
	/// Each read calls HUDRoot again with the hudPos anchor; nothing is cached on this side.
	/// </summary>
	protected HUDText normalHUD{
		get { return HUDRoot.AddNormalHarmNFollow(hudPos); }
	}
	protected HUDText critHUD{
		get { return HUDRoot.AddCritHarmNFollow(hudPos); }
	}
	protected HUDText recoverHUD{
		get { return HUDRoot.AddRecoverFollow(hudPos); }
	}
	
	public int GetGeneralDamage() {
		return m_generalDamage;
	}
	
	/// <summary>
	/// Float division because maxHP is a float. For example, 250 accumulated damage against 1000
	/// max HP gives 0.25. Requires m_data.
	/// </summary>
	public float GetGeneralDamagePercent() {
		float percent = 0;
		float maxHP = m_data.getMaxHP();
		percent = m_generalDamage / maxHP;
		return percent;
	}
	
	public bool SetCurControlState(enStat stat)
	{
		return m_stateMgr.SetCurControlState(stat);
	}
	
	public enStat GetCurControlState()
	{
		return m_stateMgr.GetCurControlState();
	}
	
	public bool CanCurActionStateTransition(enStat stat)
	{
		return m_stateMgr.CanCurActionStateTransition(stat);
	}
	
	public enStat GetCurActionState()
	{
		return m_stateMgr.GetCurActionState();
	}
	
	/// <summary>
	/// Returns false when there is no state manager instead of throwing. The other state wrappers
	/// above call m_stateMgr directly and assume Awake already created it.
	/// </summary>
	public virtual bool SetCurActionState(enStat stat, Dictionary<string, object> param = null, bool bForce = false, bool clearDelegates=false)
	{
		bool result = false;
		if(m_stateMgr){
			result = m_stateMgr.SetCurActionState(stat, param, bForce, clearDelegates);
		}
		
		return result;
	}
	
	public bool SetActionStatDelegates(enStat stat, string key, StatDelegate del = null){
		bool result = false;
		if(m_stateMgr){
			result = m_stateMgr.SetActionStatDelegates(stat, key, del);
		}
		return result;
		
	}
	
	
	public void ProcessCurDelegate(){
		m_stateMgr.ProcessCurDelegate();
	}
	
	public float modHeight {
		get {return m_modHeight;}	
	}
	
	/// <summary>
	/// Order matters here. The transform and GameObject are cached first, and the state manager is
	/// added and linked before InitAI. InitComponent then adds the Skill component that the warning
	/// and skill-effect methods use later.
	/// </summary>
	protected virtual void Awake()
	{
		m_audio = gameObject.GetComponent<AudioSource>();
		m_transform = transform;
		m_gameObject = gameObject;
		m_stateMgr = m_gameObject.AddComponent<Stat_StateManager>();
		m_stateMgr.SetCharacter(this);

		m_aiTree = gameObject.GetComponent<BehaviorTree>();
		InitAI();
		
		InitComponent();
	}
	
	/// <summary>
	/// Runs after Awake. The texture captured here is what ResetMainTexture restores. The attribute
	/// textures are loaded afterwards.
	/// </summary>
	protected virtual void Start()
	{	
		if(mRender != null)
		{
			m_originTex = mRender.material.mainTexture;
		}
		InitAttributeRes();
	}
	
	/// <summary>
	/// Null renderer or null texture is ignored. Writing through Renderer.material gives this
	/// renderer its own material instance in Unity.
	/// </summary>
	protected void SetMainTexture(Texture _newTexture)
	{
		if(mRender != null && _newTexture != null)
		{
			mRender.material.mainTexture = _newTexture;
		}
	}
	
	/// <summary>
	/// Resets per-life flags to their defaults before a character enters play. invincible is set to
	/// true and the born flag to false. RemoveAllBuffer runs before InitPassiveSkill, so the fresh
	/// passive buff is not removed right after being added. The endure window length is reloaded
	/// from the global table, and the off-screen hint is set up last.
	/// </summary>
	public virtual void Init(object[] parm = null)
	{		
		invincible = true;
		m_hasBorn = false;
		m_bDead = false;
		m_generalDamage = 0;
		target = null;
		m_bTriggerAlarm = false;
		bNeedOnDead = true;
		bHasHpBar = true;
		bDarkenDeath = false;
		SetShadow();
		if(m_bNeedBornAnim)
		{
			HideMod();
		}
		RemoveAllBuffer();
		InitPassiveSkill();
		m_endureTime = StaticGlobal_parameter.Instance().getFloat(850034, "parameter");
		
		SetColliderEnabled(true);
		bNeedPlayDeadModel = true;
		bDropItem = true;
		nDeadModelDefault = -1;
		bNeedSplitBlood = true;
		bNeedAddHpAfterGrab = true;
		bEnableMoveWithNormalAtk = true;
		bNeedShowOutofCameraHint = true;
		InitOutofCameraHint();
	}
	
	/// <summary>
	/// Only the four hero-side unit types get a passive; every other type returns at once. HeroData
	/// comes from Game.myGeneral for the own side and from ObjectManager.enemyGeneral for the enemy
	/// side, so attendants use their general's passive. A trainid of 0 means no passive.
	/// </summary>
	public void InitPassiveSkill()
	{
		HeroData data;
		int trainId = -1;
		switch(m_unitType)
		{
			case enCharacterType.CHAR_TYPE_MYPLAYER:
			case enCharacterType.CHAR_TYPE_ATTENDANT:
			
			if(Game.myGeneral == null || Game.myGeneral.m_data == null)
				{
					return;
				}
				data = Game.myGeneral.m_data as HeroData;
				break;

			case enCharacterType.CHAR_TYPE_ENEMY_PLAYER:
			case enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT:
				if(ObjectManager.enemyGeneral == null || ObjectManager.enemyGeneral.m_data == null)
				{
					return;
				}
				data = ObjectManager.enemyGeneral.m_data as HeroData;
				break;
					
			default:
				return;
		}
		
		int level = 0;
		
		if(data != null)
		{
			level = (int)data.passiveLevel;
			trainId = data.trainid;
		}
		else
		{
			Debug.LogError("这货不是HeroData!!!!!!!");
			return;
		}
				
		if(trainId == 0)
		{
			return;
		}
		
		int buffID = StaticPassive.Instance().getInt(trainId, "type_0");  //技巧技能打包技能的buffID
		int obj = StaticPassive.Instance().getInt(trainId, "object_0");    //作用对象
		if(buffID == -1)
		{
			Debug.LogError("PassiveSkill Error!");
			return;
		}
		
		// Target code 0 applies the buff only to player units. Code 1 applies it to all four
		// hero-side types. Code 2 applies it only to enemy player and enemy attendant, because the
		// other types already returned. Code 3 only logs. The buff uses the passive level as its
		// skill level and this character as its source.
		bool addToTarget = false;
		switch(obj)
		{
			case 0: //自己
				if(m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER || m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER)
				{
					addToTarget = true;
				}
				break;
					
			case 1: //友军

				if(
				m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER || m_unitType == enCharacterType.CHAR_TYPE_ATTENDANT ||
				m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER || m_unitType == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT
				)

				{
					addToTarget = true;
				}
				break;
					
			case 2: //敌人
				if(m_unitType != enCharacterType.CHAR_TYPE_MYPLAYER && m_unitType != enCharacterType.CHAR_TYPE_ATTENDANT)
				{
					addToTarget = true;
				}
				break;
					
			case 3: //怪物
				Debug.LogError("这是个啥玩意儿？！    ");
				break;
		}
		
		if(addToTarget)
		{
			AddBuffByID(buffID, null, null, level, this);
		}
	}
	
	/// <summary>
	/// Spawns a pooled shadow, parents it here and activates it. Requires the prefab to carry a
	/// Shadow component. HideShadow returns it to the pool.
	/// </summary>
	public virtual void SetShadow()
	{
		m_shadow = null;
		m_shadow = PrefabManager.Instance().Spawn("shadow");
		m_shadow.parent = m_transform;
		SafeGameObject.SetActiveSafe(m_shadow.gameObject, true);
		
		var shadow = m_shadow.GetComponent<Shadow>();
		shadow.Pickparent(m_transform, 1f);
	}
	
	/// <summary>
	/// Called from Awake. rigidbody and collider are Unity's legacy shortcut properties and can be
	/// null, which AddRigidBodyForce and SetColliderEnabled tolerate.
	/// </summary>
	public virtual void InitComponent()
	{
		m_scriptSkill = gameObject.AddComponent<Skill>();
		m_rigidbody = rigidbody;
		m_collider = collider;
		
		UpdateModelHeight();
	}
	
	
	public virtual Transform GetMod()
	{
		return m_model;
	}
	
	/// <summary>
	/// Lazily finds the SkinnedMeshRenderer, first on the model returned by GetMod and then on its
	/// child named "mod". If neither has one, it stays null and the search is retried on the next
	/// access.
	/// </summary>
	protected SkinnedMeshRenderer render{
		get{
			if(mRender == null){
				Transform model = GetMod();
				if(model){
				    mRender = model.GetComponent<SkinnedMeshRenderer>();
					if(mRender == null){
						Transform mod = model.FindChild("mod");
						if(mod != null){
							mRender = mod.GetComponent<SkinnedMeshRenderer>();
						}
					}
				}
				
			}
			
			return mRender;
		}
	}

	public float GetModHeight()
	{
		return m_height;
	}
	
	/// <summary>
	/// Returns (-1, -1, -1) as a marker when no Bip01 bone was found. Callers must compare against
	/// that value, since a Vector3 is never null.
	/// </summary>
	public virtual Vector3 GetModPos()
	{
		if(m_bip01 != null)
		{
			return m_bip01.position;
		}
		else
		{
			return new Vector3(-1,-1,-1);
		}	
	}
	
	/// <summary>
	/// The base hand accessors return null or the zero vector; subclasses with hand bones override
	/// them.
	/// </summary>
	public virtual Transform GetRightHand()
	{
		return null;
	}
	
	public virtual Transform GetLeftHand()
	{
		return null;
	}

	public virtual Vector3 GetLeftHandPos()
	{
		return Vector3.zero;
	}
	public virtual Vector3 GetRightHandPos()
	{
		return Vector3.zero;
	}
	
	public void SetCurPos(Vector3 pos)
	{
		m_transform.position = pos;
	}
	
	public Vector3 GetCurPos()
	{
		return m_transform.position;
	}
	
	public void AddCurPos(Vector3 pos)
	{
		m_transform.position += pos;
	}
	
	protected Vector3 m_originPos = Vector3.zero;
	public Vector3 originPos {
		get { return m_originPos; }
	}
	
	/// <summary>
	/// Moves the character and its shadow together and records the point, which originPos then
	/// returns.
	/// </summary>
	public void SetOriginPos(Vector3 origin)
	{
		SetCurPos(origin);
		m_originPos = origin;
		if (m_shadow != null)
		{
			m_shadow.position = origin;
		}
	}
	
	public void SetCurRotation(Quaternion rot)
	{
		m_transform.rotation = rot;
	}
	
	public Quaternion GetCurRotation()
	{
		return m_transform.rotation;
	}
	
	public void SetCurDir(Vector3 dir)
	{
		m_curDir = dir;
	}
	
	/// <summary>
	/// Silently ignored when m_data is null. HasBuffer below has no such guard.
	/// </summary>
	public void AddBuffByID(int bufferID, Transform fx, Transform atkCollider, int skillLv, Character atker)
	{
		if(m_data != null)
		{
			m_data.AddBuffByID(bufferID, fx, atkCollider, skillLv, atker);
		}
	}
	
	public void RemoveBuffByID(int bufferID)
	{
		if(m_data != null)
		{
			m_data.RemoveBuffByID(bufferID);
		}
	}
	
	public void RemoveAllBuffer(bool isDead = false)
	{
		if(m_data != null)
		{
			m_data.RemoveAllBuffer(isDead);
		}
	}
	
	public bool HasBuffer(int bufferID)
	{
		return m_data.HasBuffer(bufferID);
	}
	
	public Vector3 GetCurDir()
	{
		return m_curDir;
	}
	
	/// <summary>
	/// Damage goes through three steps in order before it is applied. Buff state 104 zeroes it.
	/// Then AbsorbDamage's result replaces it. Then buff state 135 scales and subtracts, floored at
	/// 0. For example, with percent 0.25 and num 10, a hit of 200 becomes (int)(200 * 0.75 - 10) =
	/// 140. Any positive remainder resets underAtkDisTime when a listener exists. Returns false
	/// once HP has reached 0.
	/// </summary>
	public virtual bool OnHit(int hp, GlobalDef.enHitType type, Character attacker, bool isSkill = true)
	{
		
		if(hp > 0 && m_data.HasBuffState(104))
		{
			hp = 0;
		}

		if(hp > 0)
		{
			hp = m_data.GetBufferController.AbsorbDamage(hp);
		}
		
		
		if(hp > 0 && m_data.HasBuffState (135))
		{
			BufferParams param = m_data.getStateParam(135);
			hp = (int)(hp * (1 - (float)param.percent) - (int)param.num);
			hp = hp < 0 ? 0 : hp;
		}

		if(eventUnderAtkDis != null  && hp > 0)
		{		
			underAtkDisTime = 0;
		}
		
		bool result = OnHp(-hp);
		
		return result;
	}
	
	/// <summary>
	/// Positive values heal and negative values damage; both are clamped by AddToProp. Returns
	/// false when the resulting HP is 0 or below. That includes the case with no m_data, where
	/// AddToProp returns 0.
	/// </summary>
	public virtual bool OnHp(int hp)
	{
		float result = AddToProp(GlobalDef.NewHeroProperty.PRO_HP, (float)hp);
		if(result <= 0)
		{
			return false;
		}
		
		return true;
	}
	
	public virtual bool OnAttack()
	{
		return true;
	}
	
	public virtual bool OnDead()
	{
		return BaseOnDead();
	}
	
	/// <summary>
	/// eventDead fires at most once because the list is cleared right after invoking it. A later
	/// call, such as from SetDestroy, does not notify again. The method also marks the unit dead,
	/// hides the off-screen sign and disables the body collider.
	/// </summary>
	public bool BaseOnDead()
	{
		if(eventDead != null)
		{
			eventDead(this);
			eventDead = null;
		}
		m_bDead = true;
		EndOutofCameraHint();
		SetColliderEnabled(false);
		return true;
	}
	
	/// <summary>
	/// 武将常规技能ID到动作状态的映射
	/// </summary>
	/// <returns>动作状态</returns>
	public virtual enStat GetSkillStat(int skillID)
	{
		// The skill must be known to m_data even for the four hard-coded IDs, which are checked
		// before the config lookup. Otherwise the editor config's m_aniType picks the state: 1 is
		// jump, 2 wheel, 5 roll, 6 spurt, and anything else the generic skill state. A missing
		// config gives STAT_NONE, which OnSkill treats as failure.
		enStat wantStat = enStat.STAT_NONE;
		SkillItem si = GetSkillBySkillId(skillID);
		if(si == null){
			return enStat.STAT_NONE;
		}

		//竞技场的技能没有配置文件
		if(skillID==440802)
		{
			return enStat.STAT_ACTION_ZHANGFEI2_SKILL;
		}
		if(skillID==440903)
		{
			return enStat.STAT_ACTION_LVBU3_SKILL;
		}
		if(skillID==441103)
		{
			return enStat.STAT_ACTION_DIANWEI3_SKILL;
		}
		if(skillID==413001)
		{
			return enStat.STAT_ACTION_ZHAOYUNER_AVATAR;
		}
		//竞技场的技能没有配置文件（end）


		int editorId = si.data.editor_config_id;
		Config config = Game.skillConfigs.GetConfigByID(editorId);
		
		if(config == null){
			return enStat.STAT_NONE;
		}
		
		int aniType = config.m_aniType;
		switch(aniType)
		{
		case 1:
			wantStat = enStat.STAT_ACTION_JUMP_SKILL;
			break;
		case 2:
			wantStat = enStat.STAT_ACTION_WHEEL_SKILL;
			break;
		case 5:
			wantStat = enStat.STAT_ACTION_ROLL_SKILL;
			break;
		case 6:
			wantStat = enStat.STAT_ACTION_SPURT_SKILL;
			break;
		default:
			wantStat = enStat.STAT_ACTION_SKILL;
			break;
		}
		
		return wantStat;
	}
	
	public virtual bool OnSkill(int skillID)
	{
		// The skill ID reaches the state through the "skill_id" entry of the parameter dictionary.
		// The result is whether the state manager accepted the transition.
		enStat wantStat = GetSkillStat(skillID);
		if(wantStat == enStat.STAT_NONE)
		{
			return false;
		}
		
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("skill_id", skillID);
		
		return SetCurActionState(wantStat, param);
	}
	
	public virtual void ResetTargetAfterAtk()
	{
	}
	
	public virtual bool IsCurAtkSelfRound()
	{
		return false;
	}
	
	public float GetDataCurPro(int proType)
	{
		return m_data.getCurPro(proType);
	}
	
	public float GetDataMaxPro(int proType)
	{
		return m_data.getMaxPro(proType);
	}
	
	public int GetLevel()
	{
		return m_data.GetLevel();
	}
	
	/// <summary>
	/// GMAttackOn overrides the stat with a flat 100000. This getter and the ones below all read
	/// getMaxPro by a fixed index, not the current value.
	/// </summary>
	public float GetAttack()
	{
		if(GMAttackOn)
		{
			return 100000;
		}
		return m_data.getMaxPro(0);
	}
	
	public float GetDefense()
	{
		return m_data.getMaxPro(1);
	}
	
	public float GetHitRate()
	{
		return m_data.getMaxPro(16);
	}
	
	public float GetParryRate()
	{
		return m_data.getMaxPro(29);
	}
	
	public float GetEndureRate()
	{
		return m_data.getMaxPro(17);
	}
	
	public float GetCritRate()
	{
		return m_data.getMaxPro(18);
	}
	
	public float GetDodgeRate()
	{
		return m_data.getMaxPro(19);
	}
	
	public float GetSkillValue()
	{
		return m_data.getMaxPro(15);
	}
	
	public virtual float GetAtkSpeed()
	{
		return m_data.getMaxPro(25);
	}
	
	public virtual float GetMoveSpeed()
	{
		return m_data.getMaxPro(23);
	}
	
	public virtual float GetWalkSpeed()
	{
		return m_data.getMaxPro(24);
	}	
	

	
	private int m_changeTargetProbability = 30;
	
	public int changeTargetProbability
	{
		get
		{
			return m_changeTargetProbability;
		}	
		set
		{
			m_changeTargetProbability = value;
		}
	}
	
	/// <summary>
	/// Starts true, and Init sets it true again. CanBeAtk refuses hits while it is set.
	/// </summary>
	protected bool m_invincible = true;
		
	private bool m_hasBorn = false;
	
	
	public bool bHuman = true;
	protected bool m_bDead = false;
	
	protected int m_weaponType = 0;
	
	private Vector3 m_touchPos = Vector3.zero;

	public bool HasBorn()
	{
		return m_hasBorn;
	}
	
	public void SetHasBorn(bool bHasBorn)
	{
		m_hasBorn = bHasBorn;
	}
	
	public bool invincible
	{
		get 
		{
			return m_invincible;
		}	
		set 
		{
			m_invincible = value;
		}
	}
	
	public bool IsDead()
	{
		return m_bDead;
	}
	
	public int myWeaponType
	{
		get
		{
			return m_weaponType;
		}
		
	}

	public Vector3 touchPos {
		get {
			return m_touchPos;
		}
		set {
			m_touchPos = value;
		}
	}
	
	/// <summary>
	/// Without a target, touchPos keeps its old value. When the target is beyond attack distance,
	/// touchPos becomes the point atkDis along the line from this character toward the target. For
	/// example, a target 10 units east with atkDis 2 gives a point 2 units east of here. Within
	/// range it is the target's own position.
	/// </summary>
	public virtual void SetTargetTouchPos()
	{

		if(target!=null)
		{
			Vector3 dest = GetTargetPos();
			Vector3 objPos = GetCurPos();
			
			float targetDis = Vector3.Distance(dest, objPos);
			float atkDis = GetAtkDis();
		
			if(targetDis > atkDis)
			{
                //计算角色如何走到目标位置的向量
				Vector3 dir = Vector3.Normalize(dest - objPos) * atkDis;
				touchPos = objPos + dir;
			}else{
				touchPos = dest;
			}
		}
	}
	
	/// <summary>
	/// 需要移动过去拾取的补充血量的爆能位置
	/// </summary>
	/// <value>The ai add hp target position.</value>
	public Vector3 aiAddHpTargetPos { get; set; }
	
	public bool bHasHpBar { get; set; }
	
	public virtual void ShowHpBar()
	{
	}
	
	public virtual void HideHpBar()
	{	
	}
	
	/// <summary>
	/// Clears the flag before the virtual hide, so overrides of HideHpBar can already see bHasHpBar
	/// as false. EnableHpBar below mirrors this.
	/// </summary>
	public void DisableHpBar()
	{
		bHasHpBar = false;
		HideHpBar();
	}
	
	public void EnableHpBar()
	{
		bHasHpBar = true;
		ShowHpBar();
	}
	
	public virtual void DestroyHpBar()
	{
	}
	
	public virtual void ShowShadow()
	{
		
	}
	
	
	
	/// <summary>
	/// Returns the shadow to the pool and drops the reference, so a second call does nothing.
	/// SetShadow creates a new one.
	/// </summary>
	public virtual void HideShadow()
	{
		if(m_shadow != null)
		{
			PrefabManager.Instance().Despawn(m_shadow);
			m_shadow = null;
		}
	}
	
	
	/// <summary>
	/// 需要设定指示器默认预判方向的技能调用
	/// </summary>
	/// <returns>The default warning dir.</returns>
	public virtual Vector3 SkillDefaultWarningDir(int skillId)
	{
		return Vector3.zero;
	}
	
	//逃跑距离
	private float m_runAwayDis = 0;
	
	/// <summary>
	/// Recomputed on each call as 60% of the current attack distance. For example, atkDis 2.5 gives
	/// 1.5. The field only keeps the last result.
	/// </summary>
	public float GetRunAwayDis()
	{
		float atkDis = GetAtkDis();
		m_runAwayDis = atkDis * 0.6f;
		return m_runAwayDis;
	}
	
	public bool m_bNeedBornAnim = true;

	/// <summary>
	/// The base version has no animation and invokes the callback immediately, so callers can treat
	/// the birth as finished. Overrides must call finishCb themselves.
	/// </summary>
	public virtual void ShowBornAnim(EventDelegate.Callback finishCb)
	{
		if(finishCb != null)
		{
			finishCb();
		}
	}
	
	public virtual void OnCancelSkill()
	{
	}
	
	
	/// <summary>
	/// 移动
	/// </summary>
	/// <returns>移动距离  internal MOVE_DIS</returns>
	/// <param name="dir">移动方向</param>
	/// <param name="speed">移动速度   internal MOVE.  Speed</param> 
	public float Move(Vector3 dir, float speed)
	{
		// Steps speed times deltaTime along dir without normalizing it, so a non-unit dir scales
		// the step. Rotation closes deltaTime * 8 of the remaining turn each frame. For example,
		// speed 5 at deltaTime 0.02 moves 0.1 units and covers 16% of the turn. Returns the step
		// factor for this frame.
		Quaternion rot = Quaternion.LookRotation(dir);
		
		float disFrame = Time.deltaTime * speed;
		AddCurPos( dir * disFrame);
		
		SetCurRotation(Quaternion.Lerp(GetCurRotation(), rot, Time.deltaTime * 8.0f));
		
		return disFrame;
	}

	public void LookToTarget(Transform target)
	{
        m_transform.LookAt(target);
	}
	
	/// <summary>
	/// Same as CreateCharacter below, except that the model height is not recomputed.
	/// </summary>
	public virtual bool CreateCharacterUIShow(string name)
	{
		Transform charTrans = PrefabManager.Instance().Spawn(name);
		charTrans.name = "char";
		charTrans.parent = m_transform;
		charTrans.localPosition = Vector3.zero;
		Vector3 scale = charTrans.localScale;
		scale *= 1.1f;
		charTrans.localScale = scale;
		m_animation = charTrans.GetComponent<Animation>();
		m_bip01 = charTrans.Find("Bip01");
		return true;
	}
	
	/// <summary>
	/// Spawns the model prefab as a child named "char" and enlarges it by 10% over its prefab
	/// scale. It then caches the model's Animation and its Bip01 bone. The height is recomputed
	/// last because it depends on the new model.
	/// </summary>
	public virtual bool CreateCharacter(string name)
	{
		Transform charTrans = PrefabManager.Instance().Spawn(name);
		charTrans.name = "char";
		charTrans.parent = m_transform;
		charTrans.localPosition = Vector3.zero;
		Vector3 scale = charTrans.localScale;
		scale *= 1.1f;
		charTrans.localScale = scale;
		m_animation = charTrans.GetComponent<Animation>();
		m_bip01 = charTrans.Find("Bip01");
		UpdateModelHeight();
		return true;
	}
	
	public virtual void UpdateModelHeight()
	{
	}
	
	public Vector3 GetScale()
	{
		return m_transform.localScale;
	}
	
	/// <summary>
	/// Multiplies the current scale, so calls compound; SetScale(2) twice gives four times the
	/// size. The hudPos offset, once created, does not follow.
	/// </summary>
	public virtual void SetScale(float nScale)
	{
		m_transform.localScale *= nScale;
		UpdateModelHeight();
	}
	
	public virtual void IgnoreAtkCollision(Collider otherCollision)
	{
	}
	
	private bool bEnableMoveWithNormalAtk = true;
	
	public bool normalAtkEnableMove
	{
		get{return bEnableMoveWithNormalAtk;}
		set{bEnableMoveWithNormalAtk = value;}
	}
	
	/// <summary>
	/// Disabled in PVP and when normalAtkEnableMove is false. Builds are excluded further down in
	/// AddRigidBodyForce.
	/// </summary>
	public void MoveWithNormalAtk(Vector3 nForce)
	{
		if(bEnableMoveWithNormalAtk && !LevelData.IsPVPMode)
		{
			AddRigidBodyForce(nForce);
		}
	}
	
	public void AddRigidBodyForce(Vector3 nForce) {
		if(m_rigidbody && m_unitType != enCharacterType.CHAR_TYPE_BUILD) {
			m_rigidbody.AddForce(nForce);
		}
	}
	/// <summary>
	/// Requires the AudioSource found in Awake. Each call replaces the clip and restarts playback.
	/// </summary>
	public void PlayAudioClip(AudioClip clip)
	{
		m_audio.clip = clip;
		m_audio.Play();
	}
	
	/// <summary>
	/// 设置动画
	/// </summary>
	/// <returns>如果返回true, 表示播放动画成功了</returns>
	/// <param name="weaponType">武器类型</param>
	/// <param name="aniPoolType">常规是SKILL_HERO_NORMAL, 其它情况是SKILL_HERO_SPECIAL</param>
	public virtual bool SetAnimation(int weaponType, int aniPoolType)
	{
		return true;
	}
	
	/// <summary>
	/// The base speed is 0.72 plus the attack speed stat. For example, a stat of 0.28 plays attack1
	/// to attack5 at 1.0. Expects all five clips to exist on m_animation.
	/// </summary>
	public virtual void UpdateAttackSpeed()
	{
		//攻击速度的策划配置【基础值 + 玩家与天赋配置加成】
		
		float aniSpeed = 0.72f + GetAtkSpeed();
		m_animation["attack1"].speed = aniSpeed;
		m_animation["attack2"].speed = aniSpeed;
		m_animation["attack3"].speed = aniSpeed;
		m_animation["attack4"].speed = aniSpeed;
		m_animation["attack5"].speed = aniSpeed;
	}
	
	public virtual bool HasAnimation(string aniName)
	{
		return (m_animation.GetClip(aniName) != null);
	}
	
	public virtual void AddAnimation(AnimationClip _clip, string aniName){
		if(m_animation)
		{
			m_animation.AddClip(_clip, aniName);
		}
	}


	/// <summary>
	/// 播放动画
	/// </summary>
	/// <returns>动画总时长</returns>
	/// <param name="aniName">动画名</param>
	public virtual float PlayAnimationByName(string aniName, bool isCrossFade = false)
	{
		// Returns -1 when there is no Animation or no clip of that name. A clip already playing is
		// not restarted. The returned value is still its full duration at the current speed, not
		// the time left.
		if(m_animation == null)
		{
			Debug.Log("animation is null", gameObject);
			return -1;
		}
		
		if(m_animation.GetClip(aniName) == null)
		{
			return -1;
		}
		
		if(!m_animation.IsPlaying(aniName))
		{
			if(isCrossFade)
			{
				m_animation.CrossFade(aniName);
			}
			else
			{
				m_animation.Play(aniName);
			}
		}
		
		return GetAnimationTime(aniName);
	}
	
	/// <summary>
	/// Returns null for a null name or an unknown clip; otherwise it returns the state PlayQueued
	/// gives back.
	/// </summary>
	public AnimationState PlayAnimationQueued(string aniName, QueueMode mode = QueueMode.CompleteOthers) {
		AnimationState aniState = null;
		if(aniName == null) return aniState;
		AnimationState state = m_animation[aniName];
		if(null != state) {
			aniState = m_animation.PlayQueued(aniName, mode);
		}
		return aniState;
	}
	
	public bool SetAnimationSpeed(string aniName, float speed)
	{
		if(m_animation == null)
		{
			Debug.LogError("animation is null");
			return false;
		}
		
		if(m_animation.GetClip(aniName) == null)
		{
			return false;
		}
		
		m_animation[aniName].speed = speed;
		
		return true;
	}
	
	public bool SetAnimationLayer(string aniName, int _layer)
	{
		if(m_animation == null)
		{
			Debug.LogError("animation is null");
			return false;
		}
		
		if(m_animation.GetClip(aniName) == null)
		{
			return false;
		}
		
		m_animation[aniName].layer = _layer;
		
		return true;
	}
	
	public bool StopAnimation()
	{
		if(m_animation == null)
		{
			Debug.LogError("animation is null");
			return false;
		}
		m_animation.Stop();
		return true;
	}

	/// <summary>
	/// Length divided by speed. For example, a 1.2 s clip at speed 0.6 gives 2.0 s. A missing state
	/// or a speed of 0 gives 0 instead of a division by zero.
	/// </summary>
	public float GetAnimationTime(string aniName)
	{
		float aniTime = 0;
		
		if(m_animation)
		{
			AnimationState state = m_animation[aniName];
			if(state && state.speed != 0)
			{
				aniTime = state.length / state.speed;
			}
		}
		
		return aniTime;
	}

	//重设刚体,当过度到人物待机效果时调用
	public virtual void ResetRigidBody()
	{
	}
	
	/// <summary>
	/// Drives m_data once per frame while it is set.
	/// </summary>
	protected virtual void Update() {
		if(m_data != null) {
			m_data.Update();
		}
	}
	
	public virtual string GetMagicAtkEf() {
		return string.Empty;
	}
	
	private BehaviorTree m_aiTree;
	
	/// <summary>
	/// False only during InitAI's start and stop pair, true at all other times shown here.
	/// </summary>
	private bool m_realRunAI = true;
	public bool realRunAI {
		get { return m_realRunAI; }
		set { m_realRunAI = value; }
	}
	public int m_aiStepIndex { get;set;}
	
	/// <summary>
	/// Starts and immediately stops the behaviour tree, so it goes through enable and disable once
	/// and stays off until StartAI. realRunAI is false during that pair and true afterwards.
	/// Because EndAI runs last, the off-screen hint also stays disabled.
	/// </summary>
	public void InitAI()
	{
		realRunAI = false;

		StartAI();
		EndAI(false);

		realRunAI = true;
	}
	
	protected bool bActiveAI = false; //主线开启 AI 活动
	
	/// <summary>
	/// The hint flag is enabled even when there is no behaviour tree.
	/// </summary>
	public void StartAI()
	{
		if(m_aiTree != null)
		{
			m_aiTree.enabled = true;
			m_aiTree.EnableBehavior();
			bActiveAI = true;
		}
		m_bEnableShowHint= true;
	}
	
	public void EndAI(bool bPause = false)
	{
		if(m_aiTree != null)
		{
			m_aiTree.enabled = false;
			m_aiTree.DisableBehavior(bPause);
			bActiveAI = false;
		}
		m_bEnableShowHint = false;
	}
	
	public virtual int GetAIStepID()
	{
		return m_data.GetAIStepID();
	}
	
	public virtual float GetIdleTimeBeforeAtk()
	{
		return m_data.GetIdleTimeBeforeAtk();
	}
	
	public virtual float GetIdleTimeAfterAtk()
	{
		return m_data.GetIdleTimeAfterAtk();
	}
	
	public virtual float GetMovDisAfterAtk()
	{
		return m_data.GetMovDisAfterAtk();
	}
	
	public virtual float GetWalkDis()
	{
		return m_data.GetWalkDis();
	}
	
	public virtual float GetNormalAtkDis()
	{
		return GetAtkDis();
	}
	
	public virtual float GetSkillAtkDis()
	{
		return GetAtkDis();
	}
	
	/// <summary>
	/// 角色当前武器/技能的攻击距离，
	/// 武器使用
	/// AI_SET_TARGET; AI_STEP_XX = action, aim, atk; 距离条件Player:WithIn 武将:Interrupt
	/// </summary>
	/// <returns></returns>
	public virtual float GetAtkDis()
	{
		// Uses the skill returned by GetCanUseSkill and divides its range by 100. A zero range is
		// logged but still returned. Without a usable skill the fallback distance is 0.15.
		SkillItem si = GetCanUseSkill();
		if(si != null){
			if(si.GetRange() == 0)
			{
				Debuger.LogError("获取攻击距离 Error ID = " + si.templateID);
			}
			return si.GetRange() / 100;			
		}
		
		return 0.15f;
	}
	
	/// <summary>
	/// Gets the name of the animation.
	/// </summary>
	/// <returns>The animation name.</returns>
	/// <param name="animKey">动画的Key 为了简化 与动画名一致 除非被混淆 </param>
	public virtual string GetAnimName(string animKey)
	{
		return animKey;
	}
	
	public virtual float GetAnimSpeed(string animKey)
	{
		// Returns 1 when the clip is missing.
		if(m_animation.GetClip(animKey))
		{
			return m_animation[animKey].speed;
		}
		
		return 1f;
	}
	
	[SerializeField]
	private int m_teamIndex = 0;
	public int teamIndex {
		get{
			return m_teamIndex;
		}
		set{
			m_teamIndex = value;
		}
	}
	
	public bool bEnemy = true;
	
	/// <summary>
	/// A null other is never an enemy. In PVP only team indices count. In PVE, differing bEnemy
	/// flags make an enemy, and so do type rules: own player or attendant against any monster,
	/// boss, enemy-side or bEnemy unit, and the reverse. For example, an own player with bEnemy
	/// true still treats a monster with bEnemy true as an enemy. Two monsters with equal flags are
	/// not enemies.
	/// </summary>
	public virtual bool IsEnemy(Character other)
	{
		
		bool bIsEnemy = false;
		
		if(other != null)
		{
			if(LevelData.IsPVPMode)
			{
				if(teamIndex != other.teamIndex)
				{
					bIsEnemy = true;
				}
			}
			else if(bEnemy != other.bEnemy || 
			        //PVE友军判定
			       ((IsPlayer() || IsAttendant()) && (other.IsMonster() || other.IsBoss() || other.bEnemy || other.IsEnemyPlayer() || other.IsEnmeyAttendant()) ||
				    (IsMonster() || IsBoss() || IsEnemyPlayer() || IsEnmeyAttendant() || bEnemy) && (other.IsPlayer() || other.IsAttendant())
				    ))
			{
				bIsEnemy = true;
			}
		}
		
		return bIsEnemy;
	}
	
	public virtual bool CanBeAtk()
	{
		// A unit can be hit only when it is alive, not invincible and active. A monster in the
		// grabbed state cannot be hit either.
		bool isBeAtkable = !IsDead() && !invincible && myGameObject.activeSelf;
		//小怪抓取类型动作不可以被攻击
		if(isBeAtkable && IsMonster() && GetCurActionState() == enStat.STAT_ACTION_GRABED)
		{
			isBeAtkable = false;
		}
		
		return isBeAtkable;
	}
	
	/// <summary>
	/// 目标的当前坐标
	/// </summary>
	/// <returns>The target position.</returns>
	public Vector3 GetTargetPos()
	{
		// Vector3.zero when there is no target, which cannot be told apart from a target standing
		// at the origin.
		if(target != null)
			return target.GetCurPos();
		return Vector3.zero;
	}
	
	public virtual bool setTemplateID(int _id)
	{
		m_TemplateID = _id;
		return true;
	}
	
	public virtual void SetAtkCollision(bool enable)
	{
	}
	
	public virtual SkillItem GetShieldSkill()
	{
		return null;
	}
	
	/// <summary>
	/// 武器使用,
	///AI_SET_TARGET; AI_STEP_XX = action, aim, atk; 距离条件Player:WithIn 武将:Interrupt
	/// </summary>
	/// <returns>可用技能，普通攻击，付加的CD</returns>
	public virtual SkillItem GetCanUseSkill() {
		// The base version asks m_data with both arguments 0; subclasses may override it.
		return m_data.GetCanUseSkill(0, 0);
	}
	/// <summary>
	/// 随机获取可用技能
	/// </summary>
	/// <returns>可用技能，随机</returns>
	public virtual SkillItem GetRandomCanUseSkill() {
		return m_data.GetRandomCanUseSkill(0, 0);
	}
	
	public virtual SkillItem GetCanUseSkillLoseIds(int[] skillIDs)
	{
        return m_data.GetCanUseSkillLoseIds(skillIDs);
	}
	
	public void ClearSkillEffect()
	{
		if(m_scriptSkill != null)
		{
			m_scriptSkill.Clear();
		}
	}
	
	/// <summary>
	/// 有限制条件的获取一个可用的技能
	/// 武将使用, AI_STEP == action
	/// </summary>
	/// <returns>技能数据</returns>
	public SkillItem GetSkillBySkillId(int skillId)
	{
		return m_data.getUseSkillByTemplateID(skillId);
	}
	
	public Character myAtker { get; set; }

	/// <summary>
	/// Entry point for an attack collider touching this character. The collider's layer picks the
	/// path: normal, power and push attacks use FightDamageFormula, and skill attacks go through
	/// ProcessSkillHit. Damage then passes the attacker's buff 145 scaling and the attribute step
	/// before OnHit. The knockdown fields left by those paths are filtered by unit type, endure and
	/// PVP rules, then become one hit state and a push. Other layers are ignored.
	/// </summary>
	public void ProcessHit(Transform attackObj)
	{
		Character script_atker = null;
		Transform trans_atker = null;
		
		AttributeData att_data = null;
		bool bCanTrigger = false;
		
		// Resets the shared per-hit fields, because ProcessNormalAtk and ProcessEffectHit each set
		// only some of them.
		m_atkForce = 0;	
		m_curDamage = 0;
		m_downHight = false;
		m_downHigher = false;
		m_higherhit = false;
		m_down = false;
		GlobalDef.GAME_LAYER atkObjLayer = (GlobalDef.GAME_LAYER)attackObj.gameObject.layer;
		switch (atkObjLayer)
		{
		case GlobalDef.GAME_LAYER.GAME_LAYER_NORMALATK:
		case GlobalDef.GAME_LAYER.GAME_LAYER_POWERATK:
		case GlobalDef.GAME_LAYER.GAME_LAYER_PUSHATK:
			// The attacker and an initial rising flag come from Ef_atkBase when present, otherwise
			// from Ef_base, where m_param[0] equal to 1 means rising and m_param[1] is the force.
			// ProcessNormalAtk below sets the force again for all three layers.
			if(attackObj.GetComponent<Ef_atkBase>() != null)
			{
				trans_atker = attackObj.GetComponent<Ef_atkBase>().m_attker;
				m_downHight = attackObj.GetComponent<Ef_atkBase>().m_attackRising;
				
				if(atkObjLayer == GlobalDef.GAME_LAYER.GAME_LAYER_NORMALATK)
				{
					m_atkForce = 40;
				}
				else if(atkObjLayer == GlobalDef.GAME_LAYER.GAME_LAYER_POWERATK)
				{
					m_atkForce = 30;
				}
				else if(atkObjLayer == GlobalDef.GAME_LAYER.GAME_LAYER_PUSHATK)
				{
					m_atkForce = 40;
				}
			}
			else if(attackObj.GetComponent<Ef_base>() != null)
			{
				trans_atker = attackObj.GetComponent<Ef_base>().m_user;
				float isUp = attackObj.GetComponent<Ef_base>().m_param[0];
				if(isUp == 1)
				{
					m_downHight = true;
				}
				else
				{
					m_downHight = false;
				}
				
				m_atkForce = attackObj.GetComponent<Ef_base>().m_param[1];
			}
			else
			{
				Debug.LogError("=====EROOR");
			}
			
			// Without an attacker transform the hit ends with no damage.
			if(trans_atker == null)
			{
				return;
			}
			
			script_atker = trans_atker.GetComponent<Character>();
			// myAtker holds the attacker while the hit is processed and is cleared at the end of a
			// fully processed hit.
			myAtker = script_atker;
			
			//属性攻击类型
			if(script_atker!=null)
			{
				att_data = script_atker.GetAtkAttributeData();
				bCanTrigger = (att_data != null) && att_data.CanTrigger();
		
				// Recomputed on each hit. It is true only for a monster struck by a triggered
				// DARKEN attribute.
				bDarkenDeath = (bCanTrigger && att_data.att_type == GlobalDef.AtkDamageAttribute.DARKEN && IsMonster());
			}
			
			// Hits from a non-enemy on these layers do nothing.
			if(!IsEnemy(script_atker))
			{
				return;
			}


            ProcessNormalAtk(atkObjLayer, script_atker);
            
			// The formula also writes m_curHitType. A BLOCK result against a player-type attacker
			// stops here with no damage.
			m_curDamage = FightDamageFormula.Instance.AttackDamage(script_atker, this, ref m_curHitType);
			if(AtkBlock(m_curHitType, script_atker))
				return;

            //恐惧
            if (script_atker && script_atker.m_data != null && script_atker.m_data.HasBuffState(145))
            {
                BufferParams param = script_atker.m_data.getStateParam(145);
                // For example, 100 damage with percent 0.5 and num 5 becomes 155.
                m_curDamage = (int)(m_curDamage * (1f + (float)param.percent) + (int)param.num);
            }
			m_curDamage = GetAttributeDamage(m_curDamage, bCanTrigger, att_data);
            
			OnHit(m_curDamage, m_curHitType, script_atker, false);

			// The stun roll runs after damage, so a target killed by this hit is skipped by the
			// IsDead check inside it.
			ProcessBroadswordAtkVertigo(script_atker, attackObj);

			addHitEffect(trans_atker, true);    //Blood Effect
			HeroSounds.Instance.PlayHitSound((Player)script_atker, -1);				
			
			//攻击对方时会打断小怪攻击，所以先打断
			if(script_atker.m_unitType == enCharacterType.CHAR_TYPE_ATTENDANT || script_atker.m_unitType == enCharacterType.CHAR_TYPE_ENEMY_ATTENDANT
			   )
			{
				// An attendant's hit never knocks down or pushes.
				m_downHight = false;
				m_downHigher = false;
				m_higherhit = false;
				m_down = false;
				m_atkForce = 0;
				
			}
			
			if(LevelData.IsPVPMode || m_unitType == enCharacterType.CHAR_TYPE_BUILD || m_unitType == enCharacterType.CHAR_TYPE_BOSS)// 竞技场没有击飞效果，击飞效果只对玩家有效
			{
				m_downHight = false;
				m_downHigher = false;
				m_down = false;
				m_atkForce = 0;
			}
			if(m_unitType == enCharacterType.CHAR_TYPE_BOSS && atkObjLayer == GlobalDef.GAME_LAYER.GAME_LAYER_NORMALATK)
			{
				// A boss struck by a normal attack pushes the attacker backwards along its facing
				// with force 80, while the boss itself is not moved.
				script_atker.m_rigidbody.AddForce(trans_atker.forward * -80);
			}
			break;
		case GlobalDef.GAME_LAYER.GAME_LAYER_SKILLATK:
			
			// The skill layer requires an Ef_base component on the collider.
			Ef_base script_ef_base = attackObj.GetComponent<Ef_base>();
			
			trans_atker = script_ef_base.m_user;
			
			if(trans_atker == null)
			{
				Debug.Log("atker is null skillid = " + script_ef_base.m_skillId);
				return;
			}
			
			script_atker = trans_atker.GetComponent<Character>();
			myAtker = script_atker;
						
			//属性攻击类型 
			if(script_atker != null)
			{
				att_data = script_atker.GetAtkAttributeData();
				bCanTrigger = (att_data != null) && att_data.CanTrigger();

				bDarkenDeath = (bCanTrigger && att_data.att_type == GlobalDef.AtkDamageAttribute.DARKEN && IsMonster());
			}

			if(!IsEnemy(script_atker))
			{
				// A skill from a non-enemy continues only when its first effect targets allies
				// (obj 1). An unknown skill or any other first target ends the hit here.
				int skillId = script_ef_base.m_skillId;
				
				if(SkillData.GetData(skillId) == null)
					return;
				
				int eff_obj = SkillData.GetData(skillId).m_effects[0].obj;
				if(eff_obj != 1)
					return;
			}
			
			// ProcessSkillHit fills m_curDamage, m_curHitType and the knockdown fields. False
			// means no effect in the collider's range applied.
			if( !ProcessSkillHit(attackObj) )
				return;
			
			//恐惧
			if(script_atker && script_atker.m_data != null && script_atker.m_data.HasBuffState(145))
			{
				BufferParams param = script_atker.m_data.getStateParam(145);
				m_curDamage = (int)(m_curDamage * (1f + (float)param.percent) + (int)param.num);
			}
			
            if (LevelData.IsPVPMode && script_ef_base.m_skillId == 400401)
            {
                // Integer halving in PVP for this skill; for example, 75 becomes 37.
                m_curDamage /= 2;
            }
			m_curDamage = GetAttributeDamage(m_curDamage, bCanTrigger, att_data);
			OnHit(m_curDamage, m_curHitType, script_atker, true);

			if(script_ef_base.m_skillId == 400601)
				HeroSounds.Instance.PlayHitSound((Player)script_atker, -1);

			break;
		default:
			return;
		}
		
		//当暴击触发时，
		//攻击者根据伤害回血
		if(m_curHitType == GlobalDef.enHitType.HIT_TYPE_CRIT && script_atker.m_data.HasBuffState(143))
		{
			// Attacker buff 143 heals the attacker on crits: damage times percent plus num. For
			// example, 300 * 0.1 + 20 heals 50.
			BufferParams param = script_atker.m_data.getStateParam(143);
			int hpAdd = (int)(m_curDamage * (float)param.percent + (int)param.num); 

			script_atker.OnHp(hpAdd);
		}
		
		// Builds and bosses are never knocked down or pushed. Convoys always take the plain down
		// reaction with no push.
		if(m_unitType == enCharacterType.CHAR_TYPE_BUILD || m_unitType == enCharacterType.CHAR_TYPE_BOSS){
			m_downHight = false;
			m_downHigher = false;
			m_higherhit = false;
			m_down = false;
			m_atkForce = 0;
		}
		if(m_unitType == enCharacterType.CHAR_TYPE_CONVOY){
			m_downHight = false;
			m_downHigher = false;
			m_higherhit = false;
			m_down = true;
			m_atkForce = 0;
		}
		
		//判断是否有一定几率吃击飞伤害的状态
		if(EndureRate() || m_isCurEndure)
		{
			// A successful endure roll or an active endure window strips knockdown and push,
			// leaving the plain hit. m_higherhit is kept.
			m_downHight = false;
			m_downHigher = false;
			m_down = false;
			m_atkForce = 0;
		}
		
		//如果打击区被标注为中上 但角色身上有纠缠动作那么将覆盖为普通打击
		if(m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER || m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER){
			// Applies only to player-type units.
			if(m_downHight && m_data.HasBuffState(121))
			{
				m_downHight = false;
				m_down = true;
			}
		}
		
		if(LevelData.IsPVPMode)
		{
			// PVP clears all knockdown. The exception is a player unit whose property 30 is 0 or
			// less, which gets a final reaction: down under buff state 121, otherwise rising.
			m_downHight = false;
			m_downHigher = false;
			m_higherhit = false;
			m_down = false;
			m_atkForce = 0;
			float hpPer = GetDataCurPro(30);
			if(m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER || m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER)
			{
				if(hpPer <= 0)
				{
					if(m_data.HasBuffState(121))
					{
						m_down = true;
						m_downHight = false;
					}
					else{
						m_downHight = true;					
					}				
				}
			}
		}
        
		//击中时播放的动作名称
		Dictionary<string,object> aniParam = new Dictionary<string, object>();
		// Reaction priority is rising, then down, both with STAT_ACTION_HIT, then higher-down and
		// higher-hit with the charged-hit state. With no flag set, aniParam stays empty and no
		// state is set unless an attribute adds one.
		enStat willStat = enStat.STAT_ACTION_HIT;
		if(m_downHight)
		{
			aniParam.Add("down_hight" , 1);
		}
		else if(m_down)
		{
			aniParam.Add("down" , 1);
		}
		else if(m_downHigher)
		{
			willStat = enStat.STAT_ACTION_XULI_HIT;
			aniParam.Add("down_higher" , 1);
		}
		else if(m_higherhit)
		{
			willStat = enStat.STAT_ACTION_XULI_HIT;
			aniParam.Add("higher_hit" , 1);
		}
		
		if(bCanTrigger && att_data != null)
		{
			// Monsters show attribute reactions as states with a duration: att_param2, or a fixed
			// 2 s for DARKEN. That state replaces the one chosen above while keeping its keys.
			// Other units only get the timed texture swap. BURN adds nothing here because it acts
			// in GetAttributeDamage.
			switch(att_data.att_type)
			{
			case GlobalDef.AtkDamageAttribute.COLD:
				if(IsMonster())
				{
					willStat = enStat.STAT_ACTION_FREEZE;
					aniParam.Add("freeze_time", att_data.att_param2);
				}
				else
				{
					SetAttributeDamageTexture(GlobalDef.AtkDamageAttribute.COLD);
				}
				break;
			case GlobalDef.AtkDamageAttribute.BURN:
				break;
			case GlobalDef.AtkDamageAttribute.SHOCK:
				if(IsMonster())
				{
					willStat = enStat.STAT_ACTION_SHOCK;
					aniParam.Add("shock_time", att_data.att_param2);
				}
				else
				{
					SetAttributeDamageTexture(GlobalDef.AtkDamageAttribute.SHOCK);
				}
				break;
			case GlobalDef.AtkDamageAttribute.DARKEN:
				if(IsMonster())
				{
					willStat = enStat.STAT_ACTION_DARKEN;
					aniParam.Add("darken_time", 2f);
				}
				else
				{
					SetAttributeDamageTexture(GlobalDef.AtkDamageAttribute.DARKEN);
				}
				break;
			}
		}
	
		if(aniParam.Count > 0)
		{
			SetCurActionState(willStat, aniParam);
			
			if(m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER || m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER)
			{
				// Player units open the endure window after any reaction. ResetEndure is called by
				// name through Invoke, so renaming it breaks the window.
				m_isCurEndure = true;
				Invoke("ResetEndure", m_endureTime); 
			}
		}
		
		// The push is horizontal, from the attacker toward this character. With both at the same
		// xz point, Normalize leaves a zero vector and there is no push.
		Vector3 dir = GetCurPos() - trans_atker.transform.position;
		dir.y = 0;
		dir.Normalize();
		if(m_atkForce != 0  && m_unitType != enCharacterType.CHAR_TYPE_BUILD)
		{
			m_rigidbody.AddForce(m_atkForce * dir);
		}
		
		myAtker = null;
	}
	
	public void ResetEndure(){
		m_isCurEndure = false;
	}
	
	/// <summary>
	/// Ef_base params 0 and 1 give an inclusive effect index range. A min above max collapses the
	/// range to the min, and a min of -1 means all slots 0 to 4; for example, params (2, 1) process
	/// slot 2 only. A first pass asks whether any effect in range targets this character. Only then
	/// does the immunity check run, and immunity blocks every effect. Returns true if at least one
	/// effect applied.
	/// </summary>
	public bool ProcessSkillHit(Transform atkCollider)
	{
		Ef_base script_ef_base = atkCollider.GetComponent<Ef_base>();
		int skillId = script_ef_base.m_skillId;
		
		int effMinIdx = (int)script_ef_base.m_param[0];
		int effMaxIdx = (int)script_ef_base.m_param[1];
		if(effMinIdx > effMaxIdx)
		{
			effMaxIdx = effMinIdx;
		}
		
		// Skill 400106 hitting an enemy also triggers the caster's second shake, a hit sound and a
		// hit effect at the caster, before any effect runs.
		if (IsEnemy(script_ef_base.m_user.GetComponent<Character>()) && skillId == 400106)
		{
			script_ef_base.m_user.GetComponent<Character>().OnAttackShake2();
			HeroSounds.Instance.PlayHitSound((Player)script_ef_base.m_user.GetComponent<Character>(), -1);
			addHitEffect(script_ef_base.m_user);
		}
		
		bool bHasHit = false;
		int minIdx = 0;
		int maxIdx = 4;
		if(effMinIdx != -1)
		{
			minIdx = effMinIdx;
			maxIdx = effMaxIdx;
		}
		SkillData skillData = SkillData.GetData(skillId);
		
		bool bActiveIsEnemy = false;
		Character atkerScript = script_ef_base.m_user.GetComponent<Character>();
		enCharacterType atkerType = atkerScript.m_unitType;
		for(int i = minIdx; i <= maxIdx && !bActiveIsEnemy; ++i)
		{
			if(skillData == null ||
			   skillData.m_effects[i] == null ||
				skillData.m_effects[i].type == 0)
			{
				continue;
			}
			
			// Target codes: 0 means the same unit type as the caster, 1 an ally, 2 an enemy.
			// ProcessEffectHit repeats this filter per effect.
			int obj = skillData.m_effects[i].obj;
			switch(obj)
			{
			case 0:
				if(atkerType == m_unitType)
				{
					bActiveIsEnemy = true;
				}
				break;
			case 2:
				if(IsEnemy(atkerScript))
				{
					bActiveIsEnemy = true;
				}
				break;
			case 1:
				if(!IsEnemy(atkerScript))
				{
					bActiveIsEnemy = true;
				}
				break;
			}
		}
		
		bool bIsImmuneToSkill = false;
		
		//判断一下是否免疫此技能
		if(bActiveIsEnemy)
		{
			bIsImmuneToSkill = m_data.GetBufferController.IsImmuneToSkill(skillId);
		}
		
		if(!bIsImmuneToSkill)
		{
			for(int i = minIdx; i <= maxIdx; ++i)
			{
				if(ProcessEffectHit(i, atkCollider))
				{
					bHasHit = true;
				}
			}
		}
		
		return bHasHit;
	}
	
	/// <summary>
	/// 处理实体特效击中
	/// </summary>
	/// <returns></returns>
	/// <param name="efctIdx">技能实体中击中生效的子效果ID</param>
	/// <param name="atkCollider">技能实体携带每个伤害检测碰撞体的 Ef_base 脚本</param>
	public bool ProcessEffectHit(int efctIdx, Transform atkCollider)
	{
		// Dead targets take no effects, so once an effect kills the target, later effects in the
		// same range stop.
		if(IsDead())
		{
			return false;
		}
		
		Ef_base script_ef_base = atkCollider.GetComponent<Ef_base>();
		Character atkerScript = script_ef_base.m_user.GetComponent<Character>();
		
		int skillId = script_ef_base.m_skillId;
		enCharacterType atkerType = atkerScript.m_unitType;
		
		SkillData skillData = SkillData.GetData(skillId);
		if(skillData == null || skillData.m_effects[efctIdx] == null)
		{
			return false;
		}
		
		GlobalDef.SkillType skillType = (GlobalDef.SkillType)SkillData.GetData(skillId).m_effects[efctIdx].type;
		if((int)skillType == 0)
		{
			return false;
		}
		
		
		int obj = skillData.m_effects[efctIdx].obj;
		bool bActiveIsEnemy = false;
		switch(obj)
		{
		case 0:
				if(atkerType == m_unitType)
				{
					bActiveIsEnemy = true;
				}
				break;
		case 2:
				if(IsEnemy(atkerScript))
				{
					bActiveIsEnemy = true;
				}
				break;
		case 1:
				if(!IsEnemy(atkerScript))
				{
					bActiveIsEnemy = true;
				}
				break;
		}
		if(!bActiveIsEnemy)
		{
			return false;
		}
		
		SkillData.EffectParam param = skillData.m_effects[efctIdx];
		
		int acceptType = param.RT_effect;
		string accpetPath = param.acceptor_effectid;
		
		int skillLv = 1;
		SkillItem si = atkerScript.GetSkillBySkillId(skillId);
		if(si != null)
			skillLv = (int)si.level;
		
		// The effect type decides the outcome. ATK spawns the acceptor effect unless its path is
		// "0", then computes damage and hit type. BUFF adds the buff from parameter1 and leaves
		// damage untouched. ADD_HP stores the heal amount in m_curDamage with hit type NONE and is
		// skipped for builds. AREA reports no hit.
		switch(skillType)
		{
		case GlobalDef.SkillType.SKILL_TYPE_ATK:
				if(accpetPath != "0")
					PrefabManager.Instance().Spawn(accpetPath, m_transform.position, m_transform.rotation);
				GlobalDef.enHitType hitType = GlobalDef.enHitType.HIT_TYPE_NONE;
				m_curDamage = FightDamageFormula.Instance.SkillDamage(atkerScript, this, skillId, param, ref hitType);
				m_curHitType = hitType;
				break;
		case GlobalDef.SkillType.SKILL_TYPE_BUFF:
				int buffType = (int)(float)skillData.m_effects[efctIdx].parameter2;
				// For self or ally targets, a parameter2 of 0 skips the buff.
				if(obj == 0 || obj == 1)
				{
					if(buffType == 0)
					{
						return false;
					}
				}

				int buffId = (int)(float)skillData.m_effects[efctIdx].parameter1;

				string bufferAccpetPath = StaticBuff.Instance().getStr(buffId, "effectid");
				if(bufferAccpetPath != "0")
				{
					Transform fx = PrefabManager.Instance().Spawn(bufferAccpetPath, m_transform.position, m_transform.rotation);
					Ef_base effExBase = fx.GetComponent<Ef_base>();
					// The buff effect's Ef_base user is set to this character, the one receiving
					// the buff.
					effExBase.m_user = m_transform;
					m_data.AddBuffByID(buffId, fx, atkCollider, skillLv, atkerScript);
				}
				else
				{
					m_data.AddBuffByID(buffId, null, atkCollider, skillLv, atkerScript);
				}
				break;
		case GlobalDef.SkillType.SKILL_TYPE_ADD_HP:
				if(IsBuild())
					break;
				
				if(accpetPath != "0")
					PrefabManager.Instance().Spawn(accpetPath, m_transform.position, m_transform.rotation);
				GlobalDef.enHitType hitType2 = GlobalDef.enHitType.HIT_TYPE_NONE;
				m_curDamage = FightDamageFormula.Instance.SkillHeal(atkerScript, skillId, param);
				m_curHitType = hitType2;
				break;
		case GlobalDef.SkillType.SKILL_TYPE_AREA:
				return false;
		}
		
		// acceptType sets the reaction: 0 none, 1 down with force 10, 2 down with force 40, 3
		// rising, 4 higher-down, 5 higher-hit. Types 3 to 5 keep the earlier force, and types 1
		// and 2 keep m_downHight. With several effects in range, each field holds the value from
		// the last effect that wrote it.
		switch(acceptType)
		{
		case 0:
				m_atkForce = 0;
				m_down = false;
				m_downHight = false;
				m_downHigher = false;
				m_higherhit = false;
				break;
		case 1:
				m_atkForce = 10;
				m_down = true;
				m_downHigher = false;
				m_higherhit = false;
				break;
		case 2:
				m_down = true;
				m_atkForce = 40;
				m_downHigher = false;
				m_higherhit = false;
				break;
		case 3:
				m_downHight = true;
				m_downHigher = false;
				m_higherhit = false;
				break;
		case 4:
				m_downHight = false;
				m_downHigher = true;
				m_higherhit = false;
				break;
		case 5:
				m_downHight = false;
				m_downHigher = false;
				m_higherhit = true;
				break;
		}
		
		return true;
	}
	
	protected AttributeData m_curAttributeData = new AttributeData();
	/// <summary>
	/// Sets the base push and knockdown for each layer and asks the attacker to shake the camera.
	/// Bosses lose knockdown here but keep the push, which ProcessHit then zeroes.
	/// </summary>
	public void ProcessNormalAtk(GlobalDef.GAME_LAYER atkObjLayer, Character atker)
	{
		if(atkObjLayer == GlobalDef.GAME_LAYER.GAME_LAYER_NORMALATK)
		{
			m_atkForce = 40;
			m_down = true;
			
			atker.OnAttackShake1(); //攻击时震动
		}
		else if(atkObjLayer == GlobalDef.GAME_LAYER.GAME_LAYER_POWERATK)
		{
			m_atkForce = 30;
			
			atker.OnAttackShake2();
			m_downHight = true;
		}
		else if(atkObjLayer == GlobalDef.GAME_LAYER.GAME_LAYER_PUSHATK)
		{
			atker.OnAttackShake3(); //攻击时震动
			
			m_atkForce = 40;
			m_down = true;
		}
		
		if(m_unitType == enCharacterType.CHAR_TYPE_BOSS)
		{
			// Boss无击飞
			m_down = false;
			m_downHight = false;
		}
		
		return;
	}
	
	/// <summary>
	/// Spawns the hit effect facing the attacker, nudged 0.05 up and 0.05 along the attacker's
	/// forward. Nothing spawns when the horizontal offset is zero. Blood needs the global blood
	/// option and haveBlood, and builds never bleed.
	/// </summary>
	public virtual void addHitEffect(Transform atker, bool haveBlood = true)
	{
		if(m_unitType == enCharacterType.CHAR_TYPE_BUILD)
		{   
			haveBlood = false;
		}     

		Vector3 dir = transform.position - atker.position;
		dir [1] = 0f;

		if(dir != Vector3.zero)
		{
			Vector3 diff = transform.position - atker.position;
			diff = diff.normalized;
			Quaternion quat = Quaternion.LookRotation(-diff);
			// 击中特效 上下移动 防止被遮挡
			Vector3 pos = transform.position + Vector3.up * 0.05f + atker.forward * 0.05f;
			PrefabManager.Instance().Spawn("ef_hit", pos, quat);

			if(GlobalData.battleBlood && haveBlood)
			{
				string name = "blood";
				Transform bloodTrans = PrefabManager.Instance().Spawn(name, pos, quat);
				CheckBloodAttribute(atker, bloodTrans);
			}
		}
	}

    /// <summary>
    /// Static, so it needs no Character. The spawned blood prefab must carry Ef_blood.
    /// </summary>
    public static void PlayGrabedBloodEffect(Vector3 pos, Quaternion rotation)
    {
        if (GlobalData.battleBlood)
        {
            Transform bloodTrans = PrefabManager.Instance().Spawn("blood");
            if (bloodTrans)
            {
                bloodTrans.position = pos;
                bloodTrans.rotation = rotation;
                bloodTrans.localScale = new Vector3(0.5F, 1.2F, 1.2F);
                bloodTrans.GetComponent<Ef_blood>().Show();
            }
        }
    }

    public bool m_bHasAlarm = false;
    [HideInInspector]
    public bool m_bTriggerAlarm = false;    //true, 触发过警报
    public float m_alarmRadius;      //警报半径
	
	public virtual void GetDropItem(int itemType, int itemId, int itemNum)
	{

	}
	
	public virtual void PlayShieldEffect()
	{
	}
	
	public virtual void PlayShieldEffectEnd()
	{

	}


	public virtual void OnAttackShake1(){

		// Only shakes when this character is the own player. The three presets below feed
		// CameraShake.Shake.
		if(m_unitType != enCharacterType.CHAR_TYPE_MYPLAYER)
			
			return;
		CameraShake.Shake(numberOfShakes_1, shakeAmount_1, rotationAmount_1, distance_1, speed_1, decay_1, guiShakeModifier_1, multiplyByTimeScale_1);
	}

	public virtual void OnAttackShake2(){
		
		if(m_unitType != enCharacterType.CHAR_TYPE_MYPLAYER)
			
			return;

		CameraShake.Shake(numberOfShakes_2, shakeAmount_2, rotationAmount_2, distance_2, speed_2, decay_2, guiShakeModifier_2, multiplyByTimeScale_2);
	}

	public virtual void OnAttackShake3(){
		
		if(m_unitType != enCharacterType.CHAR_TYPE_MYPLAYER)
			
			return;
		CameraShake.Shake(numberOfShakes_3, shakeAmount_3, rotationAmount_3, distance_3, speed_3, decay_3, guiShakeModifier_3, multiplyByTimeScale_3);
	}


	

	/// <summary>
	/// Preset 1 is used for normal attacks, 2 for power attacks and skill 400106, and 3 for push
	/// attacks.
	/// </summary>
	public int numberOfShakes_1 = 1;
	public Vector3 shakeAmount_1 = new Vector3(0.08f,0.08f,0.1f);
	public Vector3 rotationAmount_1= new Vector3(0.1f,0.1f,0.3f);
	public float distance_1 = 0.08f;
	public float speed_1 = 80f;
	public float decay_1 = 0.8f;
	public float guiShakeModifier_1 = 1.0f;
	public bool multiplyByTimeScale_1 = true;
	
	public int numberOfShakes_2 = 1;
	public Vector3 shakeAmount_2 = new Vector3(0.08f,0.08f,0.1f);
	public Vector3 rotationAmount_2 = new Vector3(0.0f,0.2f,0.8f);
	public float distance_2 = 0.2f;
	public float speed_2 = 60f;
	public float decay_2 = 0.8f;
	public float guiShakeModifier_2 = 1.0f;
	public bool multiplyByTimeScale_2 = true;
	
	public int numberOfShakes_3 = 1;
	public Vector3 shakeAmount_3 = new Vector3(0.1f,0.1f,0.08f);
	public Vector3 rotationAmount_3 = new Vector3(0.4f,0.4f,0.1f);
	public float distance_3 = 0.6f;
	public float speed_3 = 60f;
	public float decay_3 = 0.2f;
	public float guiShakeModifier_3 = 1.0f;
	public bool multiplyByTimeScale_3 = true;
	
	
	

	protected PlayerGrabCollider m_grabCollider;
	
	protected int grabstyle = 0;
	[SerializeField]
	protected int grabstyleDefalt = -1;
	
	[SerializeField] //1-3为已有人形怪通用的死亡动作方案，4为一个新的死亡动作方案，专为本关小怪制作，不适用于其他怪物
	protected int deadModeTypeFrom = 1;
	[SerializeField]
	protected int deadModeTypeTo = 3;
	
	public string deadResName = "mon_destroy";
	
	/// <summary>
	/// Re-enables the collider that BaseOnDead disabled.
	/// </summary>
	public virtual void OnRevive(){
		SetColliderEnabled(true);
	}
	
	/// <summary>
	/// Stops the AI, clears skill effects, and removes the shadow, the HP bar and the warning
	/// arrow.
	/// </summary>
	public virtual void ReleaseDataOnDead(){
		EndAI();
		ClearSkillEffect();
		HideShadow();
		DestroyHpBar();
		HideWarning();
    }
    

	
	/// <summary>
	/// Uses Invoke by name, so SetDestroy must keep its name. The default delay is 3 s.
	/// </summary>
	public void SetDestroyDelay(float delayTime = 3)
	{
		Invoke("SetDestroy", delayTime);
	}
	
	public void SetDestroy()
	{
		// Listeners already notified by OnDead are not called again, because eventDead was cleared
		// then. The GameObject is deactivated last.
		BaseOnDead();
		ReleaseDataOnDead();
		Hide();
	}
	
	public virtual bool IsNeedDeadCount(){
		return m_data.IsNeedDeadCount();
	}
	
	private Transform m_exitTransform = null;
	public Transform exitTransform
	{
		get{return m_exitTransform;}
		set{m_exitTransform = value;}
	}
	
	//返回是否触发了硬直
	public bool EndureRate()
	{
		// Rolls 0 to 9999 and succeeds when the roll exceeds 10000 minus rate * 10000. For
		// example, an endure rate of 0.25 gives a threshold of 7500, so rolls 7501 to 9999
		// succeed, about 25%. A rate of 0 never succeeds.
		int rate = UnityEngine.Random.Range (0, 10000);
		
		float curRate = GetEndureRate () * 10000;
		
		if(rate > 10000 - (int)curRate)
		{
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Only player-type attackers are blocked: they play the "blocked" animation, are pushed back
	/// with force 40, and the hit is cancelled. BLOCK results from other attackers fall through as
	/// normal damage.
	/// </summary>
	public bool AtkBlock(GlobalDef.enHitType hitType, Character script_atker)
	{
		if(hitType == GlobalDef.enHitType.HIT_TYPE_BLOCK)
		{
			if(script_atker.m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER || script_atker.m_unitType == enCharacterType.CHAR_TYPE_ENEMY_PLAYER)
			{
				HeroSounds.Instance.Block((Player)script_atker);
				Dictionary<string,object> param = new Dictionary<string, object>();
				param.Add("name" , "blocked"); 
				script_atker.m_stateMgr.SetCurActionState(enStat.STAT_ACTION_COMMONANI, param);
				script_atker.rigidbody.AddForce(script_atker.m_transform.forward * -40);
				return true;
			}
		}
		return false;
	}
	
	public void SetGrabColliderEnabled(bool bEnabled)
	{
		if(m_grabCollider)
		{
			SafeGameObject.SetActiveSafe(m_grabCollider.gameObject, bEnabled);
		}
	}
	
	public virtual int GetMaxHp(){
		// Adds 1 to the truncated max HP.
		int maxHp = (int)m_data.getMaxHP() + 1;
		
		return maxHp;
	}
	
	public virtual void SetColliderEnabled(bool bEnabled)
	{
		if(m_collider != null)
		{
			m_collider.enabled = bEnabled;
		}
	}
	public int myGrabstyle {
		get { return grabstyle; }
	}
	public int myGrabstyleDefalt {
		get { return grabstyleDefalt; }
		set { grabstyleDefalt = value; }
	}
	
	private bool m_bNeedPlayDeadModel;
	public bool bNeedPlayDeadModel {
		get { return m_bNeedPlayDeadModel; }
		set { m_bNeedPlayDeadModel = value; }
	}
	
	private bool m_bDropItem;
	public bool bDropItem {
		get { return m_bDropItem; }
		set { m_bDropItem = value; }
	}
	

	private int m_nDeadModelDefault;
	public int nDeadModelDefault
	{
		get {return m_nDeadModelDefault;}
		set {m_nDeadModelDefault = value;}
	}
	
	private bool m_bNeedSplitBlood;
	public bool bNeedSplitBlood
	{
		get {return m_bNeedSplitBlood;}
		set {m_bNeedSplitBlood = value;}
	}
	
	private bool m_bNeedAddHpAfterGrab;
	public bool bNeedAddHpAfterGrab
	{
		get {return m_bNeedAddHpAfterGrab;}
		set {m_bNeedAddHpAfterGrab = value;}
	}
	
	/// <summary>
	/// 小怪死亡的时候需不需要执行OnDead()逻辑
	/// 如果不执行OnDead()，会造成：玻璃被砸碎后，“爆能掉落”掉落列表缺失，导致打掉落爆能的武将无法获得爆能，留下引导中断问题。
	/// </summary>
	protected bool bNeedOnDead = true;
	
	public bool bStrikeBack = true;
	
	[SerializeField]
	private Texture attribute_tex_shock = null;
	private Texture attribute_tex_freeze = null;
	private Texture attribute_tex_burn = null;
	private Texture attribute_tex_dark = null;
	protected bool bUseAttributeTexture = false;
	protected bool bDarkenDeath = false;
	
	/// <summary>
	/// Only player-type attackers with weapon type 3 can stun. The chance is a percentage from the
	/// global table, with different entries for PVP and PVE, scaled by 100 onto a roll range of
	/// 10000. Attacker buff state 139 shrinks that range. For example, chance 10 succeeds on rolls
	/// 0 to 1000 of 0 to 9999, about 10%; with percent 0.2 the range is 8000, about 12.5%.
	/// </summary>
	public void ProcessBroadswordAtkVertigo(Character atker, Transform atkCollider)
	{
		if(IsDead() || IsBuild()){
			return;
		}
		
		if(atker.IsPlayer() || atker.IsEnemyPlayer()){
			if(atker.m_weaponType == 3)
			{
				int chance = 0;
				if(LevelData.IsPVPMode)
				{
					chance = StaticGlobal_parameter.Instance().getInt(850097, "parameter");
				}
				else
				{
					chance = StaticGlobal_parameter.Instance().getInt(850055, "parameter");
				}
				int total = 100 * 100;
				if(atker.m_data.HasBuffState(139))
				{
					BufferParams param = atker.m_data.getStateParam(139);
					total = (int)(total * (1 - (float)param.percent) + (int)param.num);
				}
				int rndNum = UnityEngine.Random.Range(0, total);
				if(rndNum <= chance * 100) 
				{
					string accpetPath = StaticBuff.Instance().getStr(450062, "effectid");
					Transform fx = PrefabManager.Instance().Spawn(accpetPath, m_transform.position, m_transform.rotation);
					Ef_base effExBase = fx.GetComponent<Ef_base>();
					effExBase.m_user = m_transform;
					m_data.AddBuffByID(450062, fx, atkCollider, 1, atker);
				}
			}
		}
	}
	
	private int GetAttributeDamage(int srcDamage, Character script_atker){
		AttributeData att_data = script_atker.GetAtkAttributeData();
		return GetAttributeDamage(srcDamage, att_data.CanTrigger(), att_data);
	}
	
	/// <summary>
	/// Only BURN changes damage: it multiplies by att_param2 and truncates, so 100 * 1.5 gives 150,
	/// and it shows the burn texture for 2 s. Other attributes act in ProcessHit's reaction switch.
	/// </summary>
	private int GetAttributeDamage(int srcDamage, bool bCanTrigger, AttributeData att_data)
	{
		int ret_damage = srcDamage;
		
		if(bCanTrigger && att_data != null)
		{
			switch(att_data.att_type)
			{
			case GlobalDef.AtkDamageAttribute.COLD:
				break;
			case GlobalDef.AtkDamageAttribute.BURN:
				ret_damage = (int)(srcDamage * att_data.att_param2);
				SetAttributeDamageTexture(GlobalDef.AtkDamageAttribute.BURN);
				break;
			case GlobalDef.AtkDamageAttribute.SHOCK:
				break;
			case GlobalDef.AtkDamageAttribute.DARKEN:
				break;
			}
		}
		
		return ret_damage;
	}
	
	/// <summary>
	/// The base version returns a default AttributeData created with the field; subclasses override
	/// it.
	/// </summary>
	protected virtual AttributeData GetAtkAttributeData()
	{
		return m_curAttributeData;
	}
	
	/// <summary>
	/// True when property 3 is at least 10.
	/// </summary>
	public bool HasSPToRoll()
	{
		float sp = m_data.getCurPro(3);
		return ( sp >= 10 );
	}
	
	public SkillData GetCanReleaseSkill()
	{
		SkillItem item = GetRandomCanUseSkill();
		if(item == null)
		{
			return null;
		}
		return item.data;
	}
	
	public bool CanReleaseSkill(Character target)
	{
		return CanReleaseSkill(target, GetCanReleaseSkill());
	}
	
	/// <summary>
	/// A null skill gives false. While the current skill is one of the four listed IDs, the answer
	/// is true. Otherwise the target must be strictly inside range_R / 100; for example, range_R
	/// 300 means under 3 units.
	/// </summary>
	public bool CanReleaseSkill(Character target, SkillData skill)
	{
		if(skill != null)
		{
			if(CurSkillID == 400601 || CurSkillID == 400105 || CurSkillID == 401401 || CurSkillID == 400102)
			{
				return true;
			}
			float range = (float)skill.range_R / 100f;
			if(Vector3.Distance(target.transform.position, transform.position) < range)
			{
				return true;
			}
		}

		return false;
	}


	/// <summary>
	/// The same four skill IDs count as not attacking. Otherwise, any action state numbered 50 to
	/// 79 counts.
	/// </summary>
	public bool IsATKSkilling(){
		if(CurSkillID == 400601 || CurSkillID == 400105 || CurSkillID == 401401 || CurSkillID == 400102)
		{
			return false;
		}

		enStat actionState = GetCurActionState();
		if((int)actionState >= 50 && (int)actionState < 80) 
		{
			return true;
		}
		return false;
	}


	public bool CanReleaseATKSkill()
	{
		// Excludes the same four skill IDs that CanReleaseSkill and IsATKSkilling treat specially.
		int[] canNotUseATK = new int[]{400601, 400105, 401401, 400102};
		SkillItem item = GetCanUseSkillLoseIds(canNotUseATK);
		if(item == null)
		{
			return false;
		}
		return true;
	}

	protected void SetAIRes(ExternalBehavior ai)
	{
		if(m_aiTree != null)
		{
			m_aiTree.ExternalBehavior = ai;
		}else{
			Debug.LogError(" ai is null", gameObject);
		}
	}

	public void Hide()
	{
		SafeGameObject.SetActiveSafe(m_gameObject, false);
	}

	/// <summary>
	/// Humans roll from deadModeTypeFrom to deadModeTypeTo inclusive, because integer Random.Range
	/// excludes its upper bound; 1 to 3 gives 1, 2 or 3. Non-humans always get deadModeTypeTo + 1,
	/// such as 4.
	/// </summary>
	public int GetDeadModeType()
	{
		int ret = deadModeTypeTo+1;
		if(bHuman)
		{
			ret = UnityEngine.Random.Range(deadModeTypeFrom, deadModeTypeTo+1);
		}
		return ret;
	}
	
	public Texture GetMainTexture(){
		return render.material.mainTexture;
	}
	
	/// <summary>
	/// Compares the current and max values of property 2. GetHpPercent below divides the same two
	/// values.
	/// </summary>
	public bool IsInjured(){
		float now = m_data.getCurPro(2);
		float max = m_data.getMaxPro(2);
		return now < max;
	}
	
	public float GetHpPercent(){
		float now = m_data.getCurPro(2);
		float max = m_data.getMaxPro(2);
		return now / max;
	}
	
	public void ResetAllSkillsCD(){
		m_data.ResetAllSkillsCD();
	}
	
	/// <summary>
	/// Loads only textures that are still unset, so a shock texture assigned in the inspector is
	/// kept.
	/// </summary>
	private void InitAttributeRes(){
		if(attribute_tex_shock == null)
		{
			attribute_tex_shock = PrefabManager.Instance().GetTexture("Png/Effect/attribute", "att_elec");
		}
		if(attribute_tex_freeze == null)
		{
			attribute_tex_freeze = PrefabManager.Instance().GetTexture("Png/Effect/attribute", "petrify");
		}
		if(attribute_tex_burn == null)
		{
			attribute_tex_burn = PrefabManager.Instance().GetTexture("Png/Effect/attribute", "bomb_sphere");
		}
		if(attribute_tex_dark == null)
		{
			attribute_tex_dark = PrefabManager.Instance().GetTexture("Png/Effect/attribute", "att_dark");
		}
	}
	
	/// <summary>
	/// Persistent tint: it stays until ResetMainTexture, and it sets bUseAttributeTexture.
	/// </summary>
	public void SetAttributeTexture(GlobalDef.AtkDamageAttribute _attribute)
	{
		bUseAttributeTexture = true;
		switch(_attribute)
		{
		case GlobalDef.AtkDamageAttribute.COLD:
			SetMainTexture(attribute_tex_freeze);
			break;
		case GlobalDef.AtkDamageAttribute.BURN:
			SetMainTexture(attribute_tex_burn);
			break;
		case GlobalDef.AtkDamageAttribute.SHOCK:
			SetMainTexture(attribute_tex_shock);
			break;
		case GlobalDef.AtkDamageAttribute.DARKEN:
			SetMainTexture(attribute_tex_dark);
			break;
		}
	}
	/// <summary>
	/// Also ends a persistent tint from SetAttributeTexture, since it restores m_originTex and
	/// clears the flag.
	/// </summary>
	public void ResetMainTexture()
	{
		bUseAttributeTexture = false;
		SetMainTexture(m_originTex);
	}
	/// <summary>
	/// Timed tint. The pending reset is cancelled first, so repeated hits keep the texture until 2
	/// s after the latest one. ResetMainTexture is invoked by name.
	/// </summary>
	private void SetAttributeDamageTexture(GlobalDef.AtkDamageAttribute _attribute)
	{
		switch(_attribute)
		{
		case GlobalDef.AtkDamageAttribute.COLD:
			SetMainTexture(attribute_tex_freeze);
			break;
		case GlobalDef.AtkDamageAttribute.BURN:
			SetMainTexture(attribute_tex_burn);
			break;
		case GlobalDef.AtkDamageAttribute.SHOCK:
			SetMainTexture(attribute_tex_shock);
			break;
		case GlobalDef.AtkDamageAttribute.DARKEN:
			SetMainTexture(attribute_tex_dark);
			break;
		}
		
		CancelInvoke("ResetMainTexture");
		Invoke("ResetMainTexture", 2);
	}
	
	/// <summary>
	/// Only monsters hit by a Player get tinted blood. The last attribute in the hero's list
	/// decides the material, and an empty list keeps plain "blood".
	/// </summary>
	private void CheckBloodAttribute(Transform atker, Transform bloodTrans)
	{
		if(IsMonster())
		{			
			Player script_player = atker.GetComponent<Player>();
			if(script_player != null)
			{
				List<AttributeData> ad = script_player.heroData.GetAttributeData();
				
				string fileName = "Materials/Attribute";
				string materialName = "blood";
				
				for(int i=0; i<ad.Count; ++i)
				{
					materialName = GetAttributeBloodMaterialFileName(ad[i].att_type);
				}
				
				bloodTrans.renderer.material = PrefabManager.Instance().GetMaterial(fileName, materialName);
			}
		}
	}
	
	private string GetAttributeBloodMaterialFileName(GlobalDef.AtkDamageAttribute _type)
	{
		string materialName = "blood";
		switch(_type)
		{
		case GlobalDef.AtkDamageAttribute.COLD:
			materialName = "blood_ice";
			break;
		case GlobalDef.AtkDamageAttribute.BURN:
			materialName = "blood_fire";
			break;
		case GlobalDef.AtkDamageAttribute.SHOCK:
			materialName = "blood_elec";
			break;
		case GlobalDef.AtkDamageAttribute.DARKEN:
			materialName = "blood";
			break;
		}
		
		return materialName;
	}

	/// <summary>
	/// Adds the value, then clamps it: floor at 0 when limitMin, cap at max when limitMax and max
	/// &gt; 0. A max of 0 or less is logged and leaves the value uncapped. For example, HP 50 of
	/// 100 with -80 becomes 0, and with +80 becomes 100. Stores the value before notifying
	/// listeners. Returns the stored value, or 0 when there is no m_data.
	/// </summary>
	public float AddToProp(GlobalDef.NewHeroProperty pType, float addValue, bool limitMin = true, bool limitMax = true)
	{
		if(m_data == null)
		{
			return 0;
		}
		
		float real = m_data.getCurPro((int)pType);
		float max  = m_data.getMaxPro((int)pType);
		
		real += addValue;
		if(limitMin && real < 0)
		{
			real = 0;
		}
		if(max>0){
		
			if(limitMax && real > max)
			{
				real = max;
			}
		}else{
			Debug.LogError("prop max value Error -----  "+max + "---------"+pType , this);
		}
		m_data.setCurPro((int)pType, real);
		
		switch(pType)
		{
		case GlobalDef.NewHeroProperty.PRO_HP:
                if (eventOnHp != null)
                {
                    eventOnHp(real, addValue, max);
                }
			break;
		case GlobalDef.NewHeroProperty.PRO_SP:
			    EventOnSP(real, addValue, max);
			break;
		case GlobalDef.NewHeroProperty.PRO_DAM_BODY:
                if (eventOnHS != null)
                {
                    eventOnHS(real, addValue, max);
                }
			break;
		default:
			Debug.Log(" prop is change ,but not event " + pType , this);
			break;
		}
		
		return real;
	}
	
	public float SetToProp(GlobalDef.NewHeroProperty pType, float value, bool limitMin = true, bool limitMax = true)
	{
		// Turns an absolute target into a delta; for example, current 30 and value 70 add 40.
		// Requires m_data, because it reads before AddToProp's null check.
		float changValue = value - m_data.getCurPro((int)pType);
		
		return AddToProp(pType, changValue, limitMin, limitMax);
	}
	
	
	public delegate void DelOnPropChange(float curValue, float changeValue, float dufaultValue);
	public delegate void DelOnStateChange(enStat curState, Dictionary<string, object> dict);
	public delegate void DelUnderAttackDistince(float timeDis);

	/// <summary>
	/// Filled through LoginEventOnPropChange and invoked by AddToProp with the current value, the
	/// change and the max.
	/// </summary>
	protected DelOnPropChange eventOnHp = null;
	protected DelOnPropChange eventOnHS = null;
	
	public DelUnderAttackDistince eventUnderAtkDis = null;
	/// <summary>
	/// Reset to 0 by OnHit when damage lands and an eventUnderAtkDis listener exists.
	/// </summary>
	protected float underAtkDisTime;

	protected virtual void EventOnSP(float cur, float addValue, float max){}
	protected virtual void EventOnSkill(float cur, float addValue, float max){}
	
	/// <summary>
	/// Calls the listener once with the current value, change 0 and the max before subscribing, so
	/// it starts in sync. SP goes to the virtual LoginEventOnSP, which the base class ignores.
	/// </summary>
	public void LoginEventOnPropChange(DelOnPropChange method, GlobalDef.NewHeroProperty pType)
	{
		float cur = m_data.getCurPro((int)pType);
		float max = m_data.getMaxPro((int)pType);
		
		method(cur, 0, max);
		
		switch(pType)
		{
		case GlobalDef.NewHeroProperty.PRO_HP:
			eventOnHp += method;
			break;
		case GlobalDef.NewHeroProperty.PRO_SP:
			LoginEventOnSP(method, cur, max);
			break;
		case GlobalDef.NewHeroProperty.PRO_DAM_BODY:
			eventOnHS += method;
			break;
		default:
			Debug.LogError(" login but not event " + pType, this);
			break;
		}
	}
	
	/// <summary>
	/// Mirror of the login method. The SP case is delegated to the virtual LogoutEventOnSP.
	/// </summary>
	public void LogoutEventOnPropChange(DelOnPropChange method, GlobalDef.NewHeroProperty pType)
	{
		switch(pType)
		{
		case GlobalDef.NewHeroProperty.PRO_HP:
			eventOnHp -= method;
			break;
		case GlobalDef.NewHeroProperty.PRO_SP:
			LogoutEventOnSP(method);
			break;
		case GlobalDef.NewHeroProperty.PRO_DAM_BODY:
			eventOnHS -= method;
			break;
		default:
			Debug.LogError(" login but not event " + pType, this);
			break;
		}
	}
	
	protected virtual void LoginEventOnSP(DelOnPropChange method, float cur, float max){}
	protected virtual void LogoutEventOnSP(DelOnPropChange method){}
	
	public DelOnStateChange eventOnState = null;
	public virtual void OnStateChange(enStat state, Dictionary<string, object> dict)
	{
		if(eventOnState != null)
		{
			eventOnState(state, dict);
		}
	}
	
	public DelDead eventDead = null;

    public virtual void HideMod() { }

    public virtual void ShowMod() { }
	
	public virtual bool HasSkillWarning()
	{
		return false;
	}
	
	private EventDelegate.Callback warningEndCallBack = null;
	/// <summary>
	/// Only one callback can be pending: a new registration cancels the previous Invoke and
	/// replaces it. WarningEndCallBack is called by name and clears the callback after it fires.
	/// </summary>
	public void RegistWarningEnd(EventDelegate.Callback cb, float delay)
	{
		if(warningEndCallBack != null)
		{
			CancelInvoke("WarningEndCallBack");
			warningEndCallBack = null;
		}
		
		warningEndCallBack = cb;
		Invoke("WarningEndCallBack", delay);
	}
	
	void WarningEndCallBack()
	{
		if(warningEndCallBack != null)
		{
			warningEndCallBack();
			warningEndCallBack = null;
		}
	}
	
	public virtual Vector3 GetWarningPos(int skillType, int skillID)
	{
		return m_touchPos;
	}
	
	public virtual void ComputeCircleWarning(int skillID)
	{
		
	}
	
	/// <summary>
	/// In guide module 0, each call gives the own player 1000 SP. The skill sound plays for every
	/// skill except 440703. The arrow is placed at GetWarningPos, which is touchPos in the base
	/// class. Type 4 also shows a circle from circleWarningPos and circleWarningRaduis, which
	/// ComputeCircleWarning overrides are expected to fill. The arrow is switched on last.
	/// </summary>
	public void ShowWarning(int skillType, int skillID)
	{
		if(MonoInstancePool.getInstance<GuideLocalData>(true, null).curGuideModule == 0)
		{
			Game.myPlayer.OnSp(1000);
		}
		if(skillID != 440703)
		{
			BossSounds.Instance.PlaySkillWhoopSound(this);
		}
		
		Vector3 pos = GetWarningPos(skillType, skillID);
		m_scriptSkill.UpdateArrowPos(skillType, pos);
		if(skillType == 4)
		{
			ComputeCircleWarning(skillID);
			
			m_scriptSkill.SetCircleWarning(circleWarningPos, circleWarningRaduis);
			
		}	
		m_scriptSkill.SetArrow(true, skillType, skillID);
	}
	
	/// <summary>
	/// Requires the Skill component added in InitComponent, as does DestroyWarning below.
	/// </summary>
	public void HideWarning()
	{
		m_scriptSkill.SetArrow(false, 0, 0);
	}
	
	public void DestroyWarning()
	{
		m_scriptSkill.DestroyArrow();
	}
}
