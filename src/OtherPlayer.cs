/*
 * Drives the opposing player character. Awake tags the unit as an enemy player, and Init adds the
 * buffs from the opponent's dressed fashion. SetAnimation copies clips from a shared prefab
 * Animation into this character's own Animation, naming them by weapon and skill, and sets each
 * clip's layer and speed. OnHit adjusts incoming damage before the base class applies it. OnDead
 * either schedules OnRevive through Invoke, carrying the revive HP in m_reviveHP, or removes all
 * buffs and calls GameWin.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;

public class OtherPlayer : Player
{
	private bool bUnlimitedSp = false;
	public OtherPlayer()
		: base()
	{

	}

	protected override void Awake()
	{
		// The type is assigned before base.Awake, so it is already in place for anything the base
		// does during its own setup.
		m_unitType = enCharacterType.CHAR_TYPE_ENEMY_PLAYER;
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
	}

	public override void Init(object[] parm)
	{
		// Runs after the base initialisation. A null fashion adds no buffs; otherwise each buff ID
		// is added once, at level 1, with this character as both target and source.
		base.Init(parm);

		FashionData fashionData = FashionManager.instance.GetOtherDressedFashion();

		if (fashionData != null)
		{
			List<int> buffIDList = fashionData.buffIDList;

			for (int i = 0; i < buffIDList.Count; i++)
			{
				int buffID = buffIDList[i];

				this.AddBuffByID(buffID, null, myTransform, 1, this);
			}
		}
	}

	void Update()
	{
		base.Update();
	}

	public override bool SetAnimation(int weaponType, int aniPoolType)
	{
		// Every clip is read from this shared prefab and added under the name this character's
		// state code plays, so later lookups use the new names.
		Animation ani = PrefabManager.Instance().playerAniObj.GetComponent<Animation>();
		string weaponEnd = string.Empty;
		this.m_weaponType = weaponType;

		switch ((GlobalDef.EquipNeedRoleType)weaponType)
		{
			case GlobalDef.EquipNeedRoleType.E_KNIFE:
				weaponEnd = "_blade";
				break;

			case GlobalDef.EquipNeedRoleType.E_TWOKNIFE:

				weaponEnd = "_dswords";
				break;

			case GlobalDef.EquipNeedRoleType.E_LONGKNIFE:
				weaponEnd = "_axe";
				break;

			case GlobalDef.EquipNeedRoleType.E_LONGWEAPON:
				weaponEnd = "_pike";
				break;

			case GlobalDef.EquipNeedRoleType.E_LONGDISTANCE:
				weaponEnd = "_bow";
				break;

			case GlobalDef.EquipNeedRoleType.E_MAGE:
				weaponEnd = "_staff";
				break;

			// An unknown weapon type only logs. weaponEnd stays empty, so the lookups below use
			// the unsuffixed clip names.
			default:
				Debug.LogError("weaponType is error type = " + weaponType);
				break;
		}

		//动作
		for (int i = 0; i < 5; i++)
		{
			// Maps weapon-specific clips to generic names: for E_KNIFE, i = 0 reads
			// "attack01_blade" and stores it as "attack1", up to "attack5".
			m_animation.AddClip(ani.GetClip("attack0" + (i + 1).ToString() + weaponEnd), "attack" + (i + 1).ToString());
		}

		for (int i = 1; i < 5; i++)
		{
			// Same renaming for the four "t" clips: with "_dswords", i = 2 reads "t02_dswords" and
			// stores it as "2t".
			this.m_animation.AddClip(ani.GetClip("t0" + i.ToString() + weaponEnd), i.ToString() + "t");
		}
		SkillConfigs skillConfigs = Game.skillConfigs;
		// Each skill adds its configured animation and cast animation on layer 2, under their own
		// names, only when the prefab has them. Null skills are skipped, and so are skills whose
		// editor config is missing, after a log.
		List<SkillItem> skills = this.m_data.GetSkillManager().skills;
		for (int i = 0; i < skills.Count; i++)
		{
			SkillItem item = skills[i];

			if (item == null)
			{
				continue;
			}

			int skillID = item.templateID;
			int editor_config_id = item.data.editor_config_id;

			Config config = skillConfigs.GetConfigByID(editor_config_id);

			if (config == null)
			{
				Debuger.LogError("===SkillID = " + skillID);
				continue;
			}

			string am_aniName = config.m_aniName;
			string am_castAniName = config.m_castAniName;

			if (ani.GetClip(am_aniName))
			{
				m_animation.AddClip(ani.GetClip(am_aniName), am_aniName);
				m_animation[am_aniName].layer = 2;
			}

			if (am_castAniName != string.Empty && ani.GetClip(am_castAniName))
			{
				m_animation.AddClip(ani.GetClip(am_castAniName), am_castAniName);
				m_animation[am_castAniName].layer = 2;
			}
		}
		if (ani.GetClip("skill03"))
		{
			m_animation.AddClip(ani.GetClip("skill03"), "skill03");
			m_animation["skill03"].layer = 2;
		}

		// skill11 gets its speed only if the skill loop above has already added it, so this check
		// must stay after that loop.
		if (m_animation.GetClip("skill11") != null)
		{
			m_animation["skill11"].speed = 0.67f;
		}

		m_animation.AddClip(ani.GetClip("grabstart"), "grabstart");
		m_animation.AddClip(ani.GetClip("grab10"), "grab10");
		m_animation.AddClip(ani.GetClip("grab10_finish"), "grab10_finish");
		m_animation.AddClip(ani.GetClip("grab10_finish2"), "grab10_finish2");
		m_animation.AddClip(ani.GetClip("grab11"), "grab11");
		m_animation.AddClip(ani.GetClip("grab11_finish"), "grab11_finish");
		m_animation.AddClip(ani.GetClip("grab11_finish2"), "grab11_finish2");
		m_animation.AddClip(ani.GetClip("grab12"), "grab12");
		m_animation.AddClip(ani.GetClip("grab12_finish"), "grab12_finish");
		m_animation.AddClip(ani.GetClip("grab12_finish2"), "grab12_finish2");
		m_animation.AddClip(ani.GetClip("grab20"), "grab20");
		m_animation.AddClip(ani.GetClip("grab20_finish"), "grab20_finish");
		m_animation.AddClip(ani.GetClip("grab20_finish2"), "grab20_finish2");
		m_animation.AddClip(ani.GetClip("grab21"), "grab21");
		m_animation.AddClip(ani.GetClip("grab21_finish"), "grab21_finish");
		m_animation.AddClip(ani.GetClip("grab21_finish2"), "grab21_finish2");
		m_animation.AddClip(ani.GetClip("grab22"), "grab22");
		m_animation.AddClip(ani.GetClip("grab22_finish"), "grab22_finish");
		m_animation.AddClip(ani.GetClip("grab22_finish2"), "grab22_finish2");

		m_animation.AddClip(ani.GetClip("grab30"), "grab30");
		m_animation.AddClip(ani.GetClip("grab30_finish"), "grab30_finish");
		m_animation.AddClip(ani.GetClip("grab30_finish2"), "grab30_finish2");

		// Grab clips run far below normal speed; for example, 0.21 makes grab10 take nearly five
		// times its authored length.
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
		m_animation["grab21_finish2"].speed = 0.2f;

		m_animation["grab22"].speed = 0.22f;
		m_animation["grab22_finish"].speed = 0.25f;
		m_animation["grab22_finish2"].speed = 0.28f;

		m_animation["grab30"].speed = 0.35f;
		m_animation["grab30_finish"].speed = 0.35f;
		m_animation["grab30_finish2"].speed = 0.25f;

		// Unity's legacy Animation gives higher layers priority. Here locomotion is on 0, attacks
		// on 1, skills, grabstart and dodge on 2, transitions and behitdown on 3, and grab and
		// dead on 4, so a grab or death overrides anything running below it.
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

		//切换
		m_animation.AddClip(ani.GetClip("run" + weaponEnd), "run");
		m_animation.AddClip(ani.GetClip("walk" + weaponEnd), "walk");
		m_animation.AddClip(ani.GetClip("idle" + weaponEnd), "idle");
		m_animation.AddClip(ani.GetClip("sprint" + weaponEnd), "sprint");
		m_animation.AddClip(ani.GetClip("dodge"), "dodge");
		m_animation.AddClip(ani.GetClip("lose"), "lose");
		m_animation.AddClip(ani.GetClip("dead"), "dead");
		m_animation.AddClip(ani.GetClip("behitdown"), "behitdown");
		m_animation.AddClip(ani.GetClip("behitfly"), "behitfly");
		m_animation.AddClip(ani.GetClip("change_in"), "change_in");
		m_animation.AddClip(ani.GetClip("change_out"), "change_out");

		// The second skill52 clip is added without its own check, so the prefab is expected to
		// hold both or neither.
		if (ani.GetClip("skill52_01"))
		{
			m_animation.AddClip(ani.GetClip("skill52_01"), "skill52_01");
			m_animation.AddClip(ani.GetClip("skill52_02"), "skill52_02");

			m_animation["skill52_01"].layer = 1;
			m_animation["skill52_01"].speed = 2.35f;
			m_animation["skill52_02"].layer = 1;
			m_animation["skill52_02"].speed = 0.25f;
		}

		// "blocked" is added only when "evade" exists. OnHit plays "evade" on a dodge.
		if (ani.GetClip("evade"))
		{
			m_animation.AddClip(ani.GetClip("blocked"), "blocked");
			m_animation.AddClip(ani.GetClip("evade"), "evade");
		}

		m_animation["idle"].speed = 0.1f;
		m_animation["walk"].speed = 0.9f;
		m_animation["change_out"].speed = 0.2f;
		m_animation["change_in"].speed = 0.2f;
		m_animation["dodge"].speed = 0.4f;
		m_animation["behitdown"].speed = 0.7f;
		m_animation["dead"].speed = 0.5f;
		m_animation["run"].speed = 0.6f;

		if (m_animation["skill58"] != null)
		{
			m_animation["skill58"].speed = 2.5f;
		}
		if (m_animation["skill59"] != null)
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

		// ClampForever holds the last frame of the death pose instead of looping or resetting.
		m_animation["dead"].wrapMode = WrapMode.ClampForever;

		// Called last, once every clip it might touch has been added.
		UpdateAttackSpeed();

		return true;
	}



	public override float GetWalkDis()
	{
		// In PVP mode the walk distance is zero.
		if (LevelData.IsPVPMode)
		{
			return 0.0f;
		}

		return m_data.GetWalkDis();
	}

	public override float GetAtkDis()
	{
		float dis = 0.2f;

		SkillItem skillItem = GetCanUseSkill();

		if (skillItem != null)
		{
			// Skill ranges are stored in hundredths of the distance unit: a range of 250 gives
			// 2.5.
			dis = skillItem.GetRange() / 100.0f;
		}
		else
		{
			dis = this.GetNormalAtkDis();
		}

		return dis;
	}

	protected override float GetMyHUDPosY()
	{
		return 0.14f;
	}

	public override bool OnHit(int hp, GlobalDef.enHitType type, Character attacker, bool isSkill)
	{
		Player player = this;

		// With the copy-attack buff active and the enemy general alive, part of the damage is
		// passed to the general. For example, hp 1000 with percent 0.2 and num 50 gives tmpHp 250,
		// so this character keeps 750 and the general takes 250.
		if (ObjectManager.enemyGeneral != null && !ObjectManager.enemyGeneral.IsDead() &&
			m_data.HasBuffState(GlobalDef.ModeStateIndex.MODE_142_COPY_ENEMMY_ATTACK))
		{
			BufferParams bP = m_data.getStateParam(GlobalDef.ModeStateIndex.MODE_142_COPY_ENEMMY_ATTACK);
			int tmpHp = (int)(hp * (float)bP.percent + (int)bP.num);
			hp -= tmpHp;

			(ObjectManager.enemyGeneral as General).OnHitWithoutPVPDmg(tmpHp, GlobalDef.enHitType.HIT_TYPE_NONE, attacker);
		}

		// PVP 模式， 打双方差距属性
		if (LevelData.IsPVPMode)
		{
			// In PVP mode the attacker is cast to Player, so it must be one. A stronger attacker
			// adds the difference: 300 against 200 adds 100 damage.
			int attackPro = ((Player)attacker).heroData.GetPvpAtk();
			int selfPro = player.heroData.GetPvpAtk();

			// 对方更强
			if (attackPro > selfPro)
			{
				hp += (attackPro - selfPro);
			}
		}

		// Only this step is skipped when hurt is disabled or the character is invincible. The
		// damage number below is still shown, using the adjusted hp.
		if (EnableHurt && !invincible)
		{
			base.OnHit(hp, type, attacker, isSkill);
		}

		if (hp > 0)
		{
			if (type == GlobalDef.enHitType.HIT_TYPE_CRIT)
			{
				critHUD.Add(hp.ToString());
			}
			else if (type == GlobalDef.enHitType.HIT_TYPE_NONE)
			{
				normalHUD.Add(hp.ToString());
			}
		}

		// A dodge plays "evade" through the common-animation state, pushes the character away from
		// the attacker on the horizontal plane with force 140, and turns it to face the attacker.
		if (type == GlobalDef.enHitType.HIT_TYPE_DODGE)
		{
			Dictionary<string, object> parm = new Dictionary<string, object>();
			parm.Add("name", "evade");
			m_stateMgr.SetCurActionState(enStat.STAT_ACTION_COMMONANI, parm);

			Vector3 dir = GetCurPos() - attacker.GetCurPos();
			dir.y = 0;
			dir.Normalize();

			m_rigidbody.AddForce(dir * 140);
			SetCurRotation(Quaternion.LookRotation(-dir));
		}

		return true;
	}

	public override bool OnDead()
	{
		base.OnDead();
		// 复活
		if (m_data.HasBuffState(GlobalDef.ModeStateIndex.MODE_144_REVIVE))
		{
			float maxHP = m_data.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_MAXHP);

			// 存在状态判断
			if (m_data.HasBuffState(GlobalDef.ModeStateIndex.MODE_144_REVIVE))
			{
				BufferParams bP = m_data.getStateParam(GlobalDef.ModeStateIndex.MODE_144_REVIVE);
				maxHP = (int)(maxHP * (float)bP.percent + (int)bP.num);

				RemoveAllBuffer(true);
				m_reviveHP = maxHP;
			}

			// Invoke finds the method by its name string, so renaming OnRevive stops revival
			// without a compile error.
			Invoke("OnRevive", 2f);
		}
		else
		{
			RemoveAllBuffer(true);
			// Without a revive buff, death removes the buffs and ends the game by calling GameWin
			// with 2.
			GameCtrl.instance.GameWin(2);
		}

		return true;
	}

	public override void OnRevive()
	{
		// Returns at once unless the character is dead, so an extra call does not reset HP or
		// state.
		if (m_bDead == false)
		{
			return;
		}

		m_bDead = false;

		Dictionary<string, object> parm = new Dictionary<string, object>();
		// The character comes back at the local player's position and plays change_in.
		parm.Add("pos", Game.myPlayer.GetCurPos());
		parm.Add("aniName", "change_in");
		m_stateMgr.SetCurActionState(enStat.STAT_ACTION_REVIVE, parm);

		float hp = m_data.getMaxPro((int)GlobalDef.NewHeroProperty.PRO_MAXHP);

		// 设置下HP 复原HP
		if (m_reviveHP > 0)
		{
			// A stored revive HP wins; when it is zero, HP is set to full max HP. It is cleared
			// afterwards so the next death computes it again.
			SetToProp(GlobalDef.NewHeroProperty.PRO_HP, m_reviveHP, true);
		}
		else
		{
			SetToProp(GlobalDef.NewHeroProperty.PRO_HP, hp, true);
		}

		m_reviveHP = 0;

		SetShadow();
		base.OnRevive();

		// AI restarts only if the control state is still AI-driven.
		if (m_stateMgr.GetCurControlState() == enStat.STAT_CONTROL_AI)
		{
			StartAI();
		}
	}
}
