/*
 * Behavior-tree task that drives a character's spawn. On start, a character that has not yet
 * spawned is shown, a boss is turned to face the player, and the born action state is entered if
 * an animation is needed. Exit delegates registered on that state flag completion. Each update
 * then reports Running until the spawn ends, Success once it finishes, or Failure if the character
 * had already spawned. OnEnd removes the delegates.
 */
using BehaviorDesigner.Runtime.Tasks;
using LitJson;
using UnityEngine;

[TaskDescription("出生状态，一般作为行为树的第一个状态")]
[TaskCategory("AI")]
public class Born : BaseState
{
	private bool m_hasBorn;

	public Born()
		: base(){
	}
	
	public Born(string name)
		: base(name){
	}
	
	public override void OnAwake ()
	{
		initData();
	}
	
	public override void OnStart ()
    {
		m_hasBorn = m_char.HasBorn();
		// Only a character that is actually running AI and has not yet spawned goes through setup;
		// otherwise the flags decide the result in OnUpdate.
		if(m_char.realRunAI && !m_hasBorn)
		{
			m_char.ShowMod();

            if (m_char.IsBoss() && Game.myPlayer != null)
            {
                this.m_transform.LookAt(Game.myPlayer.myTransform);
            }

			if(m_char.m_bNeedBornAnim)
			{
				m_char.SetActionStatDelegates(enStat.STAT_ACTION_BORN, "update", new StatDelegate( UpdateDelegate));
				m_char.SetActionStatDelegates(enStat.STAT_ACTION_BORN, "exit", new StatDelegate(ExitDelegate));
			
				// If the character refuses to enter the born state, bExitCurState becomes true and
				// the spawn finishes on the first update without waiting for the animation.
				bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_BORN, null, false, false);
				if(bExitCurState )
				{
					return;
				}
			}
			else bExitCurState = true;
        }
    }

    public override void OnEnd()
    {
		m_char.SetActionStatDelegates(enStat.STAT_ACTION_BORN, "update", null);
		m_char.SetActionStatDelegates(enStat.STAT_ACTION_BORN, "exit", null);
    }

	/// <summary>
	/// The order matters: a character not running AI stays Running even if it has already spawned,
	/// and an earlier spawn gives Failure before the exit flag is looked at.
	/// </summary>
	public override TaskStatus OnUpdate()
	{
		if (!m_char.realRunAI)
		{
			return TaskStatus.Running;
		}
		
		if (m_hasBorn)
		{
			return TaskStatus.Failure;
		}
		
		if(bExitCurState)
		{
			EndBorn();
			return TaskStatus.Success;
		}
		
		return TaskStatus.Running;
    }
	
	/// <summary>
	/// Re-enables the collider for monsters only, marks the character as spawned, and clears
	/// invincibility before showing the health bar.
	/// </summary>
	private void EndBorn()
	{
		if (m_char.IsMonster())
		{
			m_char.collider.enabled = true;
		}
		
		m_hasBorn = true;
		m_char.SetHasBorn(true);
		m_char.invincible = false;

		//接下去进行满血显示
		m_char.ShowHpBar();
	}
	
	
	public bool UpdateDelegate()
	{
		return true;
	}

	/// <summary>
	/// Called when the born action state exits, so the next OnUpdate ends the spawn and returns
	/// Success.
	/// </summary>
	public bool ExitDelegate()
	{
		bExitCurState = true;
		return true;
	}
}
