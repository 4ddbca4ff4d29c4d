/*
 * Player dodge task. On start it points the player away from its target position, turned by a
 * random angle of up to 120 degrees either way. It then registers an exit delegate and enters the
 * dodge state. The task runs until that delegate sets bExitCurState, and fails if the character is
 * dead or is not a Player.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("AI/Player")]
[TaskDescription("玩家闪避")]
public class PlayerDodging : BaseState {
    Player m_basePlayer;
    public PlayerDodging(string name) : base(name) {  }

    public PlayerDodging() {  }

    public override void OnAwake()
    {
    }

	public override  void OnStart ()
    {
        initData();
        m_basePlayer = m_char as Player;

        float angle = UnityEngine.Random.Range(-120f, 120f);
        Quaternion qua = Quaternion.AngleAxis(angle, Vector3.up);
        // Points from the target position to this transform. An angle of 0 dodges straight away,
        // and ±120 swings partly back toward the target's side.
        Vector3 playerDir = Vector3.Normalize(m_transform.position - m_basePlayer.GetTargetPos());
        Vector3 dir = qua * playerDir;

        m_basePlayer.SetCurDir(dir);
        
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_DODGE, "exit", this.ExitDelegate);
        m_basePlayer.SetCurActionState(enStat.STAT_ACTION_DODGE, null, false, false);
	}

    public override void  OnEnd ()
    {
    }

    public override TaskStatus OnUpdate()
    {
        if ( m_char.IsDead() )
        {
            return TaskStatus.Failure;
        }

        // Fails when m_char is not a Player, because the cast then gives null.
        if (m_basePlayer == null)
        {
            return TaskStatus.Failure;
        }
        if ( bExitCurState )
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Running;
        }
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        // Returns true, whereas the exit delegates in the PVP action tasks return false.
        return true;
    }
}
