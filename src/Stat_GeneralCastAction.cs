/*
 * Plays a cast animation chosen by weapon type before handing off to another state. Enter reads
 * "skill_id" and "next_stat" from param, plays the clip from GetAnimationName, marks the character
 * as skilling and schedules AnimationEnd_CB at the clip length. The callback switches to the
 * stored next state and passes the skill id on in a fresh dictionary. While IsSkilling is set,
 * only death and skill states from SKILL1_END to SKILL2_END inclusive are accepted.
 */
using UnityEngine;
using System.Collections.Generic;  

public class Stat_GeneralCastAction : Stat_BaseAction
{	
    private int skillID;
	private enStat nextStat;

	public Stat_GeneralCastAction( Stat_StateManager statMgr) : base(statMgr)
    { 
    }
	
	
    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
		base.Enter(param,  clearDelegates);
		
        // Both keys must be present; next_stat must be boxed as an int, because it is unboxed to
        // int before the enum cast.
        skillID = (int)param["skill_id"];
		nextStat = (enStat)(int)param["next_stat"];

		string animName = GetAnimationName();
		m_curAniLength = m_char.PlayAnimationByName(animName,false);
		
		if( m_curAniLength == -1.0F )
        {
            // When the clip is missing, the hand-off to the next state runs immediately instead of
            // waiting for the animation.
            m_char.IsSkilling = true;
            AnimationEnd_CB(null);

            Debug.Log("Could not find animation : " + animName + "skip ");
			
        }

		m_statMgr.AddTimer( m_curAniLength, AnimationEnd_CB);
		m_char.IsSkilling = true;
		
		return true;
	}
	
	public override bool CanTransition(enStat stat )
	{
		if(stat == enStat.STAT_ACTION_DEAD)
		{
			return true;
		}
		bool ret=true;
        if(m_char.IsSkilling)
		{
			//技能中只能打技能中断技能
			if (stat>=enStat.STAT_ACTION_SKILL1_END && stat<=enStat.STAT_ACTION_SKILL2_END)
            {
                return true;
            }

			return false;
		}
		//技能后摇可以转普通技能
		 
		return ret;
	}
	
	public bool AnimationEnd_CB(params object[] param)
	{
        Dictionary<string, object> param4Att = new Dictionary<string, object>();
        param4Att.Add("skill_id", skillID);
		
        bool ret = SetCurActionState(nextStat, param4Att, false);
		return ret;
	}
	
	public string GetAnimationName()
	{
		
		// The three melee types share "cast1", long distance uses "cast3" and mage uses "cast2";
		// any other weapon type yields an empty string.
		switch( (GlobalDef.EquipNeedRoleType)m_char.myWeaponType  )
		{
			case GlobalDef.EquipNeedRoleType.E_TWOKNIFE:
				return "cast1";
			case GlobalDef.EquipNeedRoleType.E_LONGKNIFE:
				return "cast1";
			case GlobalDef.EquipNeedRoleType.E_LONGWEAPON:
				return "cast1";
			case GlobalDef.EquipNeedRoleType.E_LONGDISTANCE:
				return "cast3";
			case GlobalDef.EquipNeedRoleType.E_MAGE:
				return "cast2";
		}
		return string.Empty;
	}

}
