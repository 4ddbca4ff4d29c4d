/*
 * Handles a character's death. Before the base Enter runs, Enter records daily-task progress and
 * battle statistics for the kill. It then releases dead-state data, plays the looping "dead"
 * animation and schedules a timer at that length which clears all state-manager timers. Only a
 * revive transition is accepted afterwards.
 */
using UnityEngine;
using System.Collections.Generic;  

public class Stat_DeadAction : Stat_BaseAction
{
	private float m_time;
	
	public Stat_DeadAction( Stat_StateManager statMgr) : base(statMgr)
    {
    }
	
	
    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
		//---每日任务数据部分---
		RecordTaskData();
		StatisticRecord();

		
		base.Enter(param,  clearDelegates);
		
		m_char.ReleaseDataOnDead();
		
		string animName = m_char.GetAnimName("dead");
		m_time = m_char.PlayAnimationByName(animName, true );
		// -1 signals that the clip could not be played; Enter then fails, but the task and
		// statistics records above have already been written.
		if( m_time == -1.0F )
		{
			return false;
		}
		
		SetTimers();
		
		return true;
	}
	
	public override bool CanTransition(enStat stat )
	{
		if (stat == enStat.STAT_ACTION_REVIVE)
		{
			return true;
		}
		return false;
	}
	
	private void SetTimers()
    {
		m_statMgr.AddTimer( m_time, TimeEnd_CB, null, false );
	}
	
	private bool TimeEnd_CB(params object[] param)
	{
		// Clearing every timer ends the state's scheduled work once the dead animation has run for
		// its length; the state itself remains until a revive.
		m_statMgr.ClearTimer();
		return false;
	}
	
	
	//---每日任务记录---
	private void RecordTaskData ()
	{
		// Monsters count only when an attacker is recorded: a player attacker also bumps
		// killOnceCount, and the KILL_BOSS task advances for any attacker. Bosses count only when
		// IsNeedDeadCount holds, and the level type picks the endless or the level boss task.
		if(m_char.IsMonster())
		{
			if(m_char.myAtker != null)
			{
				if(m_char.myAtker.IsPlayer())
				{	
					DailyTaskDataManager.instance.killOnceCount++;
				}
				
				DailyTaskDataManager.instance.DoDailyTask((int)GlobalDef.DailyTaskType.KILL_BOSS, 1);
			}			
		}else if(m_char.IsBoss())
		{
			if(m_char.IsNeedDeadCount())
			{
				if(LevelData.levelType == GlobalDef.LevelType.Endless)
				{
					DailyTaskDataManager.instance.DoDailyTask((int)GlobalDef.DailyTaskType.ENDLESS_KILL_BOSS, 1);
				}else
				{
					DailyTaskDataManager.instance.DoDailyTask((int)GlobalDef.DailyTaskType.LEVEL_KILL_BOSS, 1);
				}
			}				
		}
	}
	
	//---战斗数据统计---
	void StatisticRecord ()
	{
		// Uses the same monster/boss branching as RecordTaskData, so both records stay consistent
		// for the same death.
		DataStatistics ds = DataStatistics.instance;
		if(m_char.IsMonster())
		{
			if(m_char.myAtker != null)
			{
				ds.AddRecord ("kill", 1, false);	
			}			
		}else if(m_char.IsBoss())
		{
			if(m_char.IsNeedDeadCount())
			{
				if(LevelData.levelType == GlobalDef.LevelType.Endless)
				{
					ds.AddRecord ("endlessBoss", 1, false);
				}else
				{
					ds.AddRecord ("killBoss", 1, false);
				}

                // While guide module 0 is active, a counted boss kill also queries the
                // GuideManager's current event; the returned value is not used.
                if (MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 0)
                {
                    GuideManager guideMag = (GuideManager)GameObject.FindObjectOfType(typeof(GuideManager));
                    if (guideMag != null)
                    {
                        guideMag.getCurEvent();
                    }
                }
			}			
		}
	}
}
