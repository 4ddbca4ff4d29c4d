/*
 * Runs a dash attack for the player character. Enter plays the "dash_attack" animation, clears the
 * rigidbody, turns off attack collision, marks the MyPlayer as unable to dash attack again, makes
 * it invincible and schedules three timers. At 0.1 seconds Force_CB pushes the character toward
 * its target, and at 0.55 seconds PlayFx_CB spawns the effect and the hit sound. After
 * m_curAniLength plus 0.8 seconds, AnimationEnd_CB clears invincibility, sets the end flag that
 * CanTransition waits on, and switches to the move state.
 */
using UnityEngine;
using System.Collections.Generic;  

public class Stat_DashAttackAction : Stat_BaseAction
{	
	private int skillID;
	
	private bool end;
	
	public Stat_DashAttackAction( Stat_StateManager statMgr) : base(statMgr)
    {
    }
	
    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {		
		end = false;
		base.Enter(param,  clearDelegates);
		
		string animName = m_char.GetAnimName("dash_attack");
		// A return of -1 from PlayAnimationByName means the clip was not played; Enter then fails
		// before any timer, flag or invincibility is set.
		if( m_char.PlayAnimationByName(animName, false) ==-1.0F)
		{
			return false;
		}
		skillID = 444004;
		
		m_char.ResetRigidBody();
		m_char.SetAtkCollision(false);
		
		((MyPlayer)m_char).m_canDashAttack = false;
		m_statMgr.AddTimer(m_curAniLength+0.8f, AnimationEnd_CB);
		m_statMgr.AddTimer(0.55f, PlayFx_CB);
		m_statMgr.AddTimer(0.1f, Force_CB);
        m_char.invincible = true;
		return true;
	}

	private bool PlayFx_CB( params object[] param)
	{
		Transform fxTrans = PrefabManager.Instance().Spawn("dash_attack");
		// The effect stays inactive while its position, user and first parameter are set, and is
		// activated only once they are in place.
		SafeGameObject.SetActiveSafe(fxTrans.gameObject, false);
		
		int  posType = fxTrans.GetComponent<Ef_base>().m_posType;
		bool rotationWithTarget = fxTrans.GetComponent<Ef_base>().m_rotationWithTarget;
		Ef_base.GetPosByType(fxTrans,m_char.myTransform, posType, rotationWithTarget);
		
		Ef_base ef = fxTrans.GetComponent<Ef_base>();
		ef.m_user = m_char.myTransform;
		ef.m_param[0] = 1.0f;

		SafeGameObject.SetActiveSafe(fxTrans.gameObject, true);
		
        HeroSounds.Instance.PlayHitSound((Player)m_char, 1 );
		return false;
	}

	private bool AnimationEnd_CB(params object[] param)
	{
		end = true;
        m_char.invincible = false;
		bool tempFlag = SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
		return tempFlag;
	}
	
	
	private bool Force_CB(params object[] param)
	{
		// The vector points from the target to the character and its y is zeroed after
		// normalizing, so the push is purely horizontal; negating it and scaling by 150 drives the
		// character toward the target.
		Vector3 force = m_char.GetCurPos()-m_char.GetTargetPos();
		force.Normalize();
		force.y = 0;
		m_char.AddRigidBodyForce(-force*150);
		return false;
	}
	
	public override bool CanTransition(enStat stat )
	{
		if (stat == enStat.STAT_ACTION_DEAD)
		{
            // Death is accepted at any time, and invincibility is dropped here so a dying
            // character does not keep it while waiting for AnimationEnd_CB.
            m_char.invincible = false;
			return true;	
		}
		if ( end == true )
		{	
			return true;
		}
		return false;
	}
}
