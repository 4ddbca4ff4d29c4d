/*
 * Keeps the character close to its follow target by walking it there each frame. The target is
 * m_char.followTarget, or the local player when that is null, and it is cached after the first
 * lookup. OnStart leaves immediately when the character is dead or already within followRadius.
 * Otherwise it enters the MOVE state with UpdateDelegate and ExitDelegate installed, and the task
 * runs until that state is left. Walking stops by switching to IDLE once within nearestRadius, or
 * by teleporting onto the target after a waitTime of 5 seconds.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("AI")]
[TaskDescription("副将跟随玩家状态")]
class FollowState2 : BaseState
{
    Character m_follow;
    public float followRadius = 1;

    public float nearestRadius = 0.5f;

    public FollowState2()
    {
    }

    public FollowState2(string name)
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

        if(m_char.IsDead())
        {
            bExitCurState = true;
            return;
        }

        GetFollowCha();
        float dis = GetFollowDis();

        // A missing follow character gives a distance of 0, so the task also ends here.
        if (dis < followRadius)
        {
            bExitCurState = true;
            return;
        }

        // The 5-second timer restarts on each run. UpdateTime only accumulates it while the
        // character is still farther away than nearestRadius.
        waitTime = 5;
        tempTime = 0;

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);

        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false);
        if (bExitCurState)
        {
            return;
        }

        PlayAnimation("run");
    }

    void GetFollowCha()
    {
        if (m_follow == null)
        {
            if(m_char.followTarget == null)
            {
                m_follow = Game.myPlayer;
            }
            else
            {
                m_follow = m_char.followTarget;
            }
        }
    }

    float GetFollowDis()
    {
        float ret = 0;

        if (m_follow != null)
        {
            ret = Vector3.Distance(m_char.GetCurPos(), m_follow.GetCurPos());
        }

        return ret;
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
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        float spd = m_char.GetMoveSpeed();

        Vector3 dir = Vector3.Normalize(m_follow.GetCurPos() - m_char.GetCurPos());

        m_char.Move(dir, spd);

        float dis = GetFollowDis();
        if(dis < nearestRadius)
        {
            // Switching to IDLE leaves MOVE, whose registered exit callback, ExitDelegate, ends
            // the task with Success.
            m_char.SetCurActionState(enStat.STAT_ACTION_IDLE);
        }
        else
        {
            UpdateTime();
        }

        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }

    void UpdateTime()
    {
        tempTime += Time.deltaTime;
        // Example: at 60 frames per second, about 300 frames spent out of reach pass before the
        // character is placed at the target's position and an effect is spawned there.
        if (tempTime > waitTime)
        {
            Vector3 fPos = m_follow.GetCurPos();
            m_char.SetCurPos(fPos);

            Transform fx = PrefabManager.Instance().Spawn("ef_other_tongyongchuguai_01", fPos, Quaternion.identity);

            m_char.SetCurActionState(enStat.STAT_ACTION_IDLE);
        }
    }
}
