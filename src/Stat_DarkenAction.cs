/*
 * Puts a character into a darkened dying state. Enter disables its collider, releases dead-state
 * data and applies the DARKEN attribute texture. It then schedules two timers on the state
 * manager: one replays "behitdown" every 0.05 seconds, and the other calls OnDead after the darken
 * duration. While the state is active, UpdateDelegate raises the character on each call, Exit
 * restores the main texture, and CanTransition refuses every state.
 */
using UnityEngine;
using System.Collections.Generic;  

public class Stat_DarkenAction : Stat_BaseAction
{	
	private string animNam = string.Empty;
	private bool m_bAnimEnd = true;
	
	private Vector3 posOffY	= new Vector3(0f, 0.002f, 0f);

	public Stat_DarkenAction( Stat_StateManager statMgr) : base(statMgr)
    { 
    }
	
    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
		base.Enter( param,  clearDelegates);
		
		m_char.EndOutofCameraHint();

        m_char.SetColliderEnabled(false);
		m_char.ReleaseDataOnDead();
		 
		m_char.SetAttributeTexture(GlobalDef.AtkDamageAttribute.DARKEN);
		// Defaults to 1.2 seconds unless the caller supplies a float under "darken_time"; the
		// unboxing cast throws if that value is boxed as another numeric type.
		m_curAniLength = 1.2f;
		if (param != null && param.ContainsKey("darken_time" ))
		{
			m_curAniLength = (float)param["darken_time"];
		}
		animNam = "behitdown";
		
		m_bAnimEnd = false;
		m_statMgr.AddTimer( 0.05f, AnimationLoop_CB,null,true);
		m_statMgr.AddTimer( m_curAniLength, AnimationEnd_CB,null,false);
		
		return true;
	}

	
	bool AnimationLoop_CB(params object[] param)
	{
		m_char.StopAnimation(); 
		m_char.PlayAnimationByName(animNam, false);
		return true;
	}
	bool AnimationEnd_CB(params object[] param)
	{
		m_bAnimEnd = true;
		return m_char.OnDead();
	}
	
	public override bool UpdateDelegate()
	{		
		Vector3 tempVec = m_char.GetCurPos();
		// Adds 0.002 on y per call, so 100 updates lift the character by 0.2 units.
		m_char.SetCurPos(tempVec + posOffY);
		
        return true;
    }
	
	public override bool Exit()
	{
		m_char.ResetMainTexture();
		return base.Exit();
	}
	
	public override bool CanTransition(enStat stat )
	{
		bool ret = false;
		return ret;
	}
}
