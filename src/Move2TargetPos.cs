/*
 * Walks the character toward the heal target position that GetAddHpTargetPos stores in
 * aiAddHpTargetPos. OnStart hooks update and exit callbacks into the move state only when the
 * character is not already moving, then reports Success. Each update steers flat toward the stored
 * point. Leaving the move state reports Failure.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 移动到指定目标坐标
/// </summary>
[TaskCategory("AI")]
[TaskDescription("移动到指定目标坐标")]
public class Move2TargetPos : BaseState
{
    public SharedVector3 targetPos;

    public Move2TargetPos()
    {

    }

    public Move2TargetPos(string name) : base(name)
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
        // If the character is already in the move state, the existing callbacks and result are
        // left alone. A repeated start then neither re-registers nor replays the run animation.
        if (curStat != enStat.STAT_ACTION_MOVE)
        {
            m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
            m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
            bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
            if (bExitCurState)
            {
                return;
            }
            retTaskStatus = TaskStatus.Success;

            PlayAnimation("run");
        }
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
        PlayAnimation("run");
        // The point is read every frame, so a new value written by GetAddHpTargetPos redirects the
        // walk without restarting this task.
        Vector3 newDir = m_char.aiAddHpTargetPos - m_char.GetCurPos();
        newDir.y = 0;
        newDir = Vector3.Normalize(newDir);
        float moveSpeed = m_char.GetMoveSpeed();
        m_char.Move(newDir, moveSpeed);

        return true;
    }

    private bool ExitDelegate()
    {
        bExitCurState = true;
        retTaskStatus = TaskStatus.Failure;
        return true;
    }
}
