/*
 * Walks the character in the MOVE action state toward m_char.wayPointPos, which CheckWayPoint
 * sets. UpdateDelegate faces and steps toward the point, and finishes with Success within minDis
 * of it. ExitDelegate finishes with Failure when the MOVE state is left before that. With
 * bUpdateByTick set, each run takes a single step and then succeeds.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("AI")]
[TaskDescription("移动到指定路点坐标")]
class Move2WayPointState : BaseState
{
    public bool bUpdateByTick;

    private float minDis = 0.05f;

    public Move2WayPointState()
    {
    }

    public Move2WayPointState(string name)
        : base(name)
    {
    }

    public override void OnStart()
    {
        if (!initData())
        {
            return;
        }

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);

        // Entering MOVE is skipped when the character is already moving, so consecutive runs do
        // not restart that state.
        if (m_char.GetCurActionState() != enStat.STAT_ACTION_MOVE)
        {
            bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false);

            if (bExitCurState)
            {
                return;
            }
        }

        PlayAnimation("walk");
        m_char.ProcessCurDelegate();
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
        Vector3 wayPoint = m_char.wayPointPos;

        float dis = Vector3.Distance(m_char.GetCurPos(), wayPoint);

        // This is checked before moving: at the point, the direction would be near zero and a full
        // step would overshoot.
        if (dis < minDis)
        {
            bExitCurState = true;
            retTaskStatus = TaskStatus.Success;
            return true;
        }

        float spd = m_char.GetWalkSpeed();

        Vector3 dir = wayPoint - m_char.GetCurPos();
        dir.y = 0;
        dir = Vector3.Normalize(dir);
        Quaternion qua = Quaternion.LookRotation(dir);
        m_char.SetCurRotation(qua);
        m_char.Move(dir, spd);

        // The distance is measured again after the step, so arrival ends the task on this frame
        // rather than the next.
        dis = Vector3.Distance(m_char.GetCurPos(), wayPoint);

        if (dis < minDis)
        {
            bExitCurState = true;
            retTaskStatus = TaskStatus.Success;
        }

        if(bUpdateByTick)
        {
            bExitCurState = true;
            retTaskStatus = TaskStatus.Success;
        }

        return true;
    }

    public bool ExitDelegate()
    {
        retTaskStatus = TaskStatus.Failure;
        bExitCurState = true;
        return true;
    }
}
