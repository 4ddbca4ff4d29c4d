/*
 * Runs a player's dodge. Enter plays "dodge", calls SetDodge, spends 10 SP, makes the character
 * invincible and schedules AnimationEnd_CB at the clip length. The callback stops the clip,
 * switches to move or idle depending on normalAtkEnableMove, and advances the guide event when
 * guide module 0 is at step 7 or 9. Exit restores attack collision, resets the rigidbody and
 * clears invincibility.
 */
using UnityEngine;
using System.Collections.Generic;  

public class Stat_DodegeAction : Stat_BaseAction
{	
	public Stat_DodegeAction( Stat_StateManager statMgr) : base(statMgr)
    { 
    }
	
    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
		base.Enter(param,  clearDelegates);
		
		m_curAniLength = m_char.PlayAnimationByName("dodge", false);
		
		if( m_curAniLength == -1.0F )
		{
			return false;
		}

		//防止打到闪避
		Player player = m_char as Player;
		// Enter relies on the character being a Player; for any other type the as-cast yields
		// null.
		player.SetDodge();
        player.OnSp(-10);

		m_statMgr.AddTimer( m_curAniLength, AnimationEnd_CB,null,false);
        m_char.invincible = true;
		return true;
	}

	public override bool Exit()
	{
		m_char.SetAtkCollision(true);
		(m_char as Player).ResetRigidBody();
        m_char.invincible = false;
		return base.Exit();
	}
	
	public override bool CanTransition(enStat stat )
	{
		if( stat == enStat.STAT_ACTION_DEAD )
		{
			return true;
		}
		// Death, skill states in the half-open range from SKILL1_END to SKILL2_END, and chackles
		// are accepted at once. A repeated dodge is refused while the state manager is already in
		// dodge, and any other state waits until the "dodge" clip stops playing.
		if (stat>=enStat.STAT_ACTION_SKILL1_END && stat<enStat.STAT_ACTION_SKILL2_END)
        {
            return true;
        }

		//Dodge可以无限向下转,不再返回Dodge; 
		if( stat == enStat.STAT_ACTION_DODGE && m_statMgr.GetCurActionState()==enStat.STAT_ACTION_DODGE )
		{
			return false;
		}
		
		//Dodge可以转Checkles
		if( stat == enStat.STAT_ACTION_CHACKLES )
		{
			return true;
		}
		
		if( m_char.m_animation.IsPlaying("dodge") == true )
		{
			return false;
		}
		
		return true;
	}
	
	protected virtual bool AnimationEnd_CB(params object[] param)
	{
		m_char.m_animation.Stop("dodge");
        
		bool ret = false;
		if( m_char.normalAtkEnableMove==true)
		{
			ret = SetCurActionState(enStat.STAT_ACTION_MOVE , null, false, false);
		}
		else
		{
			ret = SetCurActionState(enStat.STAT_ACTION_IDLE , null, false, false);
		}

		// 主角闪避加一个step
			if(MonoInstancePool.getInstance<GuideLocalData>().curGuideModule==0)
			{
				int curStep = MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep;
				// Only guide steps 7 and 9 advance on a dodge; the event's next is called only
				// when both the manager and its current event exist.
				if (curStep == 7 || curStep == 9)
				{
					GuideManager _guideChgMag = (GuideManager)GameObject.FindObjectOfType(typeof(GuideManager));
					
					if(_guideChgMag !=null)
					{
						GuiModuleBase curGidMod = _guideChgMag.getCurEvent();
						if(curGidMod!=null)
						{
							curGidMod.next();
						}
					}
				}
			}

		return ret;
	}
}
