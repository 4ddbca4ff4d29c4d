/*
 * Runs a staged grab execution that ends in the character's death. The grab clip plays and the
 * thrust and kick clips are queued behind it, while one-shot timers set to each clip's duration
 * advance curStep through BE_GRABED, BE_THRUST, BE_KICKED and END. Enter disables AI, effects and
 * the collider, faces the character toward Game.myPlayer and starts the first timer, and each
 * TimeEnd_CB call schedules the next one. UpdateDelegate binds the character to the player during
 * the first two stages, and death is the only allowed transition.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stat_GrabedAction : Stat_BaseAction
{
	private enum ANIM_STEP
	{
		BE_GRABED,
		BE_THRUST,
		BE_KICKED,
		END
	}

	private float m_time;

	/// <summary>
	/// These tables are indexed by m_char.myGrabstyle, so the style must be 0 to 6.
	/// </summary>
	private int[] force_grab = new int[7]
	{
		40,
		40,
		30,
		80,
		60,
		80,
		60
	};

	private int[] force_kick = new int[7]
	{
		-200,
		-10,
		-10,
		240,
		20,
		-160,
		-100
	};

	private float[] speed_begrab = new float[7]
	{
		0.26f,
		0.28f,
		0.24f,
		0.35f,
		0.4f,
		0.22f,
		0.35f
	};

	private float[] speed_bethrust = new float[7]
	{
		0.5f,
		0.28f,
		0.27f,
		0.25f,
		0.25f,
		0.25f,
		0.35f
	};

	private float[] speed_bekicked = new float[7]
	{
		0.2f,
		0.25f,
		0.25f,
		0.3f,
		0.25f,
		0.28f,
		0.25f
	};

	private ANIM_STEP curStep;

	private float[] times = new float[2];

	public Stat_GrabedAction(Stat_StateManager statMgr)
		: base(statMgr)
	{
	}

	public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
	{
		RecordData();
		m_char.EndAI(false);
		m_char.ClearSkillEffect();
		m_char.SetColliderEnabled(false);
		m_char.StopAnimation();
		base.Enter(param, clearDelegates);
		InitAnimData();
		m_char.SetAnimationSpeed("begrabed" + m_char.myGrabstyle, speed_begrab[m_char.myGrabstyle]);
		m_time = m_char.PlayAnimationByName("begrabed" + m_char.myGrabstyle);
		// -1 means the clip could not play, and Enter then fails before anything is queued.
		if (m_time == -1f)
		{
			return false;
		}
		AnimationState animationState = m_char.PlayAnimationQueued("bethrust" + m_char.myGrabstyle);
		animationState.speed = speed_bethrust[m_char.myGrabstyle];
		// Duration is clip length over speed; for example, a 1 s clip at speed 0.25 lasts 4 s.
		times[0] = animationState.length / animationState.speed;
		AnimationState animationState2 = m_char.PlayAnimationQueued("bekicked" + m_char.myGrabstyle);
		animationState2.speed = speed_bekicked[m_char.myGrabstyle];
		times[1] = animationState2.length / animationState2.speed;
		curStep = ANIM_STEP.BE_GRABED;
		Vector3 curPos = Game.myPlayer.GetCurPos();
		Vector3 curPos2 = m_char.GetCurPos();
		// Only the player's x and z are subtracted. The character then faces the player and is
		// pushed the other way.
		Vector3 normalized = (curPos2 - Vector3.right * curPos.x - Vector3.forward * curPos.z).normalized;
		m_char.myTransform.forward = -normalized;
		m_char.AddRigidBodyForce(normalized * (float)force_grab[m_char.myGrabstyle]);
		SetTimers();
		return true;
	}

	public override bool Exit()
	{
		return base.Exit();
	}

	public override bool UpdateDelegate()
	{
		switch (curStep)
		{
		// The player's grab pose follows the character, and then the character is snapped onto the
		// player's position.
		case ANIM_STEP.BE_GRABED:
			Game.myPlayer.UpdateGrabTransform(m_char.GetCurPos(), m_char.myTransform.forward);
			m_char.SetCurPos(Game.myPlayer.GetCurPos());
			break;
		case ANIM_STEP.BE_THRUST:
			Game.myPlayer.UpdateGrabTransform(m_char.GetCurPos(), m_char.myTransform.forward);
			break;
		case ANIM_STEP.BE_KICKED:
			break;
		case ANIM_STEP.END:
			break;
		}
		return true;
	}

	public override bool CanTransition(enStat stat)
	{
		if (stat == enStat.STAT_ACTION_DEAD)
		{
			return true;
		}
		return false;
	}

	private void SetTimers()
	{
		m_statMgr.AddTimer(m_time, TimeEnd_CB);
	}

	private bool TimeEnd_CB(params object[] param)
	{
		// HP is emptied as the thrust starts, the kill is credited as the kick starts, and END
		// deactivates the object. Every other stage sets m_time to the next duration and
		// reschedules.
		switch (curStep)
		{
		case ANIM_STEP.BE_GRABED:
			Debug.Log("down end, play thrust");
			m_time = times[0];
			curStep = ANIM_STEP.BE_THRUST;
			m_char.OnHp(-m_char.GetMaxHp());
			CreateBlood();
			m_char.HideHpBar();
			SetTimers();
			break;
		case ANIM_STEP.BE_THRUST:
			if (m_char.myGrabstyle == 0 || m_char.myGrabstyle == 3 || m_char.myGrabstyle == 5 || m_char.myGrabstyle == 6)
			{
				HeroSounds.Instance.Hamer(Game.myPlayer);
			}
			Game.myPlayer.AddSliderKill();
			UIPlayerState.PlayEnemyDead();
			Debug.Log("play thrust end, play kicked");
			// Forward faces the player, so a negative entry such as -200 pushes the body away from
			// the player.
			m_char.AddRigidBodyForce(m_char.myTransform.forward * (float)force_kick[m_char.myGrabstyle]);
			m_time = times[1];
			curStep = ANIM_STEP.BE_KICKED;
			SetTimers();
			if (MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 1)
			{
				// Guide module 1 steps 2 and 6 are advanced by this kill when a current event
				// exists.
				if (MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep == 2 || MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep == 6)
				{
					GuiModuleBase currentEvent = GuideManager._instance.getCurEvent();
					if (currentEvent != null)
					{
						currentEvent.next();
					}
				}
			}
			break;
		case ANIM_STEP.BE_KICKED:
			Debug.Log("play kicked end, set end in 1");
			m_time = 1f;
			curStep = ANIM_STEP.END;
			SetTimers();
			break;
		case ANIM_STEP.END:
			Debug.Log("monster dead");
			// Both flags are cleared before OnDead runs.
			m_char.bNeedPlayDeadModel = false;
			m_char.bNeedSplitBlood = false;
			m_char.OnDead();
			SafeGameObject.SetActiveSafe(m_char.myGameObject, false);
			break;
		}
		return false;
	}

	private void guideNextStep()
	{
	}

	private void RecordData()
	{
	}

	private void InitAnimData()
	{
		// Copies each missing clip for the current style from the shared monster prefab's
		// Animation, and skips any clip the prefab lacks.
		Animation monsterAnim = PrefabManager.Instance().monsterAniObj.GetComponent<Animation>();
		string grabbedName = "begrabed" + m_char.myGrabstyle;
		if (!m_char.HasAnimation(grabbedName))
		{
			AnimationClip grabbedClip = monsterAnim.GetClip(grabbedName);
			if (grabbedClip)
			{
				m_char.AddAnimation(grabbedClip, grabbedName);
			}
		}
		string thrustName = "bethrust" + m_char.myGrabstyle;
		if (!m_char.HasAnimation(thrustName))
		{
			AnimationClip thrustClip = monsterAnim.GetClip(thrustName);
			if (thrustClip)
			{
				m_char.AddAnimation(thrustClip, thrustName);
			}
		}
		string kickedName = "bekicked" + m_char.myGrabstyle;
		if (!m_char.HasAnimation(kickedName))
		{
			AnimationClip kickedClip = monsterAnim.GetClip(kickedName);
			if (kickedClip)
			{
				m_char.AddAnimation(kickedClip, kickedName);
			}
		}
		m_char.SetAnimationLayer("bethrust0", 3);
		m_char.SetAnimationLayer("begrabed0", 3);
		m_char.SetAnimationLayer("bekicked0", 3);
	}

	private void CreateBlood()
	{
		Transform current_blade = Game.myPlayer.m_hero.m_weapon.current_blade;
		// The blood faces back along the blade and spawns 0.01 units ahead of it.
		Quaternion rotationQuat = Quaternion.LookRotation(-current_blade.forward, new Vector3(0f, -1.3f, 1f));
		Vector3 position = current_blade.position + current_blade.forward * 0.01f;
		Quaternion rotation = rotationQuat;
		Character.PlayGrabedBloodEffect(position, rotation);
		HeroSounds.Instance.Blood(Game.myPlayer);
	}
}
