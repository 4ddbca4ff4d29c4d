/*
 * Freezes a character for a set time. Enter applies the COLD attribute texture, plays and then
 * stops "behitdown", and schedules AnimationEnd_CB after 2 seconds or after the float stored under
 * "freeze_time". The callback sets the end flag and switches to idle. Exit restores the main
 * texture; until the flag is set, only death is accepted.
 */
using UnityEngine;
using System.Collections.Generic;  

public class Stat_FreezeAction : Stat_BaseAction
{	
	private string animNam = string.Empty;
	private bool m_bAnimEnd = true;
	
	public Stat_FreezeAction( Stat_StateManager statMgr) : base(statMgr)
    { 
    }
	
    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
		base.Enter(param,  clearDelegates);
		
		m_char.SetAttributeTexture(GlobalDef.AtkDamageAttribute.COLD);
		m_curAniLength = 2f;
		// Enter requires a non-null param dictionary, since ContainsKey is called on it directly.
		if (param.ContainsKey("freeze_time" ))
		{
			m_curAniLength = (float)param["freeze_time"];
		}
		animNam = "behitdown";
		
		m_char.PlayAnimationByName(animNam, false);
		m_char.StopAnimation(); 

		m_bAnimEnd = false;
		m_statMgr.AddTimer( m_curAniLength, AnimationEnd_CB);
		
		return true;
	}

	private bool AnimationEnd_CB(params object[] param)
	{
		m_bAnimEnd = true;
		bool tempFlag = SetCurActionState(enStat.STAT_ACTION_IDLE, null, false, false);
        return tempFlag;
	}
	
	public override bool Exit()
	{
		m_char.ResetMainTexture();
		return base.Exit();
	}
	
	public override bool CanTransition(enStat stat )
	{
		bool ret = false;
		if( m_bAnimEnd || stat == enStat.STAT_ACTION_DEAD )
		{
			ret = true;
		}

		return ret;
	}
}
