/*
 * Holds the character in the IDLE action state for waitTime seconds, then ends with Success.
 * OnStart installs the update and exit callbacks and enters IDLE. The character then calls
 * UpdateDelegate, which keeps the direction updated, counts elapsed time and, when the time runs
 * out, turns toward any target. When once is set, the task succeeds immediately on every run after
 * the first completed wait.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("AI")]
[TaskDescription("空闲状态")]
class IdleState : BaseState
{
    public bool once = false;
    /// <summary>
    /// This survives between runs, so once applies for the life of this task instance.
    /// </summary>
    bool m_bCalled = false;

    public bool isBeforeAtk;
    public bool isAfterAtk;

    public IdleState()
    {
    }

    public IdleState(string name)
        : base(name)
    {
    }

    public override void OnAwake()
    {
    }

    public override void OnStart()
    {
        initData();
        if (bExitCurState)
        {
            return;
        }

        if (once && m_bCalled)
        {
            bExitCurState = true;
            return;
        }

        if (m_char.IsDead())
        {
            bExitCurState = true;
            return;
        }

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_IDLE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_IDLE, "exit", ExitDelegate);

        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
        if (bExitCurState)
        {
            return;
        }

        if(isBeforeAtk)
        {
            waitTime = m_char.GetIdleTimeBeforeAtk();
        }

        if(isAfterAtk)
        {
            waitTime = m_char.GetIdleTimeBeforeAtk();
        }
    }

    public override void OnEnd()
    {
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_IDLE, "update", null);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_IDLE, "exit", null);
    }

    public override TaskStatus OnUpdate()
    { 
        if(bExitCurState)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        setDir(1);

        tempTime += Time.deltaTime;

        if (tempTime > waitTime)
        {
            if(m_char.target != null)
            {
                m_char.LookToTarget(m_char.targetTransform);
            }
            // Resetting tempTime here lets the next run start its wait from zero.
            tempTime = 0;
            m_bCalled = true;
            bExitCurState = true;
        }
        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }
}
