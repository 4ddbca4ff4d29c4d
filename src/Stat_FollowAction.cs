/*
 * Moves a character to a fixed position passed as "follow_pos". Enter plays the run animation,
 * stores the target and the move speed, resets the rigidbody and starts a 5 second timeout. Each
 * UpdateDelegate re-aims at the target and moves; once the remaining distance falls under the step
 * just taken, timers are cleared and the state goes idle. If the timeout fires first, TimeIsUp
 * places the character on the target and goes idle.
 */
using UnityEngine;
using System.Collections.Generic;  

public class Stat_FollowAction : Stat_BaseAction
{
	
	private Vector3 m_targetPos = Vector3.zero;
	private Vector3 m_movDir = Vector3.zero;
	private float m_moveSpeed ;
	private float m_totalTime=5f;
	
	private float recordDis;

	public Stat_FollowAction( Stat_StateManager statMgr) : base(statMgr)
    {

    }
	
    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
		base.Enter(param,  clearDelegates);
		
		string animName = m_char.GetAnimName("run");
		if( m_char.PlayAnimationByName(animName,true) ==-1.0F)
		{
			return false;
		}
		
		// The run animation has already started when this check fails, so a bad param leaves the
		// clip playing while Enter returns false.
		if( param == null || param.Count <=0 || !param.ContainsKey("follow_pos")  )
		{
			Debug.LogError("param is error");
			return false;
		}
		
		m_targetPos = (Vector3)param["follow_pos"];
		
		Vector3 des = m_targetPos - m_char.GetCurPos();

		recordDis = des.magnitude;

		float tt = Vector3.Distance(m_targetPos, m_char.GetCurPos());
		
		m_movDir = Vector3.Normalize( des );
		m_moveSpeed = m_char.GetMoveSpeed();
		
		m_char.ResetRigidBody();
		
		SetTimers();
		
		return true;
	}
	
	public override bool UpdateDelegate()
	{
		
		m_movDir = Vector3.Normalize(m_targetPos - m_char.GetCurPos() );
		
		float dis = Vector3.Distance(m_targetPos, m_char.GetCurPos());
		
		
		float tt  = m_char.Move( m_movDir, m_moveSpeed);
		
		// dis is measured before the move, so being under the step plus 0.001 means this step
		// reached the target: with 0.3 left and a step of 0.5 the follow ends, with 0.8 left it
		// does not.
		if( dis < tt + 0.001f)
		{
			m_statMgr.ClearTimer();
			SetCurActionState(enStat.STAT_ACTION_IDLE , null, false, false);
		}
		
        return true;
    }

	
	public override bool CanTransition(enStat stat )
	{
		bool ret = false;

		// Only hit, dead and idle are accepted, so no other action can interrupt the walk.
		if( stat == enStat.STAT_ACTION_HIT || stat == enStat.STAT_ACTION_DEAD || stat == enStat.STAT_ACTION_IDLE)
		{
			ret = true;
		}
		return ret;
	}
	
	private void SetTimers()
    {
        m_statMgr.AddTimer(m_totalTime, TimeIsUp);
	}	

    public bool TimeIsUp(params object[] param)
    {
        m_char.SetCurPos( m_targetPos );
        bool ret = SetCurActionState(enStat.STAT_ACTION_IDLE , null, false, false);
        return ret;
    }
}
