/*
 * Moves the character toward the local player by plugging its own update and exit callbacks into
 * the character's move action state. OnStart registers both callbacks before switching state, and
 * reports Success at once if the switch works. Each update re-targets the player and steps along
 * the flat direction to them. Leaving the move state turns the result to Failure.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 移动到玩家坐标
/// </summary>
[TaskCategory("AI")]
[TaskDescription("移动到玩家坐标")]
public class Move2Player : BaseState
{
    public Move2Player()
    {

    }

    public Move2Player(string name) : base(name)
    {

    }

    public override void OnAwake()
    {
        initData();
    }

    public override void OnStart()
    {
        if (!initData())
        {
            return;
        }

        enStat curStat = m_char.GetCurActionState();

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
        // SetCurActionState returns false when the switch is refused. OnStart then returns without
        // setting Success or playing the run animation.
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
        if (bExitCurState)
        {
            return;
        }
        retTaskStatus = TaskStatus.Success;
        PlayAnimation("run");
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        return retTaskStatus;
    }

    private bool UpdateDelegate()
    {
        if (Game.myPlayer != null)
        {
            PlayAnimation("run");
            m_char.ChangeTarget(Game.myPlayer, false);
            Vector3 newDir = Game.myPlayer.GetCurPos() - m_char.GetCurPos();
            // Zeroing y keeps movement on the ground plane, so a height difference does not
            // shorten the horizontal step after normalising.
            newDir.y = 0;
            newDir = Vector3.Normalize(newDir);
            float moveSpeed = m_char.GetMoveSpeed();
            m_char.Move(newDir, moveSpeed);
        }

        return true;
    }

    private bool ExitDelegate()
    {
        bExitCurState = true;
        retTaskStatus = TaskStatus.Failure;
        return true;
    }
}
