/*
 * Behaviour-tree node that walks the character straight along its current facing for a short time.
 * OnStart enters the move action state with update and exit callbacks. UpdateDelegate moves
 * forward and marks the node done once accumulated time passes waitTime (0.3 s). With bOnce set,
 * any start after a completed walk succeeds at once.
 */
using UnityEngine;

[BehaviorDesigner.Runtime.Tasks.TaskDescription("移动状态"), BehaviorDesigner.Runtime.Tasks.TaskCategory("AI")]
class WalkOnlyState : BaseState
{
    /// <summary>
    /// Kept across starts of the same task instance; this is what the bOnce check reads.
    /// </summary>
    private bool bHasWalk = false;
    public bool bOnce = true;
    public WalkOnlyState()
    {
    }

    public WalkOnlyState(string name) : base(name)
    {
    }


    public override void OnAwake()
    {

    }

    public override void OnStart()
    {
        if (!initData())
            return;

        if (bOnce && bHasWalk)
        {
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            bExitCurState = true;
            return;
        }

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE);
        if (bExitCurState)
            return;

        PlayAnimation("walk");
        retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        waitTime = 0.3f;
    }

    public override void OnEnd()
    {
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", null);
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (bExitCurState)
            return retTaskStatus;
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        // The step still moves on the frame that passes waitTime; at a steady 60 fps, 0.3 s is
        // first exceeded on about the 19th step.
        tempTime += Time.deltaTime;
        if (tempTime > waitTime)
        {
            tempTime = 0;
            bExitCurState = true;
            bHasWalk = true;
        }

        Vector3 dir = m_transform.forward;
        float ws = m_char.GetWalkSpeed();
        m_char.Move(dir, ws);
        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }
}
