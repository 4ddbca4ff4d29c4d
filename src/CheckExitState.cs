/*
 * Walks the character toward m_char.exitTransform until its move state ends. OnStart installs the
 * update and exit callbacks on the MOVE action state and enters it. The character then calls
 * UpdateDelegate to step toward the exit, and ExitDelegate marks the task finished when the state
 * is left. OnEnd removes both callbacks.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// 无尽之塔检查是否可以走出大门
/// </summary>
[TaskCategory("AI")]
[TaskDescription("从无尽之塔的出口出去")]
class CheckExitState : BaseState
{
    public CheckExitState()
    {
    }

    public CheckExitState(string name)
        : base(name)
    {
    }

    public override void OnAwake()
    {
    }

    public override void OnStart()
    {
        if (!initData())
        {
            return;
        }

        if (m_char.exitTransform == null)
        {
            bExitCurState = true;
            return;
        }

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);

        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false);
        if (bExitCurState)
        {
            return;
        }

        PlayAnimation("run");
        // This is set before any movement, so OnUpdate reports Success once ExitDelegate or a
        // missing exit sets bExitCurState.
        retTaskStatus = TaskStatus.Success;
    }

    public override void OnEnd()
    {
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", null);
    }

    public override TaskStatus OnUpdate()
    {
        if(bExitCurState)
        {
            return retTaskStatus;
        }
        return TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        if (m_char.exitTransform == null)
        {
            bExitCurState = true;
            return true;
        }

        Vector3 dir = m_char.exitTransform.position - m_transform.position;

        // Flattening to the horizontal plane keeps the character from climbing or sinking toward
        // an exit that sits at a different height.
        dir.y = 0;
        dir = Vector3.Normalize(dir);

        float spd = m_char.GetMoveSpeed();

        m_char.Move(dir, spd);

        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }
}
