/*
 * Behaviour-tree node that puts the character into the run-away action state and stays Running
 * until that state's exit callback fires, then reports Success. A missing target or a refused
 * state change ends it at once.
 */
using UnityEngine;

[BehaviorDesigner.Runtime.Tasks.TaskCategory("AI"), BehaviorDesigner.Runtime.Tasks.TaskDescription("逃跑")]
class RunAwayState : BaseState
{
    public RunAwayState()
    {
    }

    public RunAwayState(string name) : base(name)
    {
    }

    public override void OnStart()
    {
        if (!initData())
            return;
        
        if (!CheckHasTarget())
        {
            bExitCurState = true;
            return;
        }

        // The exit callback is hooked before the switch, so leaving the run-away state sets
        // bExitCurState and the next OnUpdate returns Success.
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_RUN_AWAY, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_RUN_AWAY);
        if (bExitCurState)
            return;

    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (bExitCurState)
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }
}
