/*
 * Moves the character toward its current target until it is within attack distance. OnStart
 * registers update and exit callbacks on the move state, switches to it and sets the result to
 * Failure. OnUpdate measures the distance to the target position each tick and returns Failure
 * until it drops below areaRadius, then Success. The update callback steers flat toward the
 * target.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 移动到指定目标坐标
/// </summary>
[TaskCategory("AI")]
[TaskDescription("移动到指定目标坐标")]
public class Move2Target : BaseState
{
    /// <summary>
    /// Ensures areaRadius is taken from GetAtkDis only once, on the first OnStart. After that the
    /// 0.5 default no longer applies.
    /// </summary>
    bool bInitAreaRadius = false;
    public float areaRadius = 0.5f;
    public Move2Target()
    {

    }

    public Move2Target(string name) : base(name)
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
        if(!bInitAreaRadius)
        {
            bInitAreaRadius = true;
            areaRadius = m_char.GetAtkDis();
        }

        enStat curStat = m_char.GetCurActionState();
        
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
        if(bExitCurState)
        {
            return;
        }

        retTaskStatus = TaskStatus.Failure;

        PlayAnimation("run");
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        float dis = Vector3.Distance(m_char.GetTargetPos(), m_char.GetCurPos());
        // Once set, Success stays in retTaskStatus until OnStart or the exit callback changes it.
        if (dis < areaRadius)
        {
            retTaskStatus = TaskStatus.Success;
        }
        return retTaskStatus;
    }

    private bool UpdateDelegate()
    {
        // Without a target the callback moves nothing, and the character stays where it is.
        if (m_char.target != null)
        {
            Vector3 newDir = m_char.GetTargetPos() - m_char.GetCurPos();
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
