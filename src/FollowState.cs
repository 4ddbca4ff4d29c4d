/*
 * Sends the character to a random spot near a follow target when it has strayed beyond
 * followRadius. OnStart finds the target by tag and measures the distance. If the character is far
 * enough away, it enters the FOLLOW action state with a "follow_pos" parameter. The task then
 * stays Running until that state's exit callback fires, and reports Success. m_follow is looked up
 * only while it is null, so it is kept across runs.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using System.Collections.Generic;

[TaskCategory("AI")]
[TaskDescription("副将跟随玩家状态")]
class FollowState : BaseState
{
    Character m_follow;

    public string followTargetTag = "Player";

    public float followRadius = 0.5f;

    public FollowState()
    {
    }

    public FollowState(string name)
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

        GetFollowCha();
        float dis = GetFollowDis();

        // A missing follow character gives a distance of 0, so this also ends the task at once.
        if (dis < followRadius)
        {
            bExitCurState = true;
            return;
        }

        Dictionary<string,object> para = new Dictionary<string,object>();

        Vector3 randomPos = GetRandomTargetPos();
        para.Add("follow_pos", randomPos);

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_FOLLOW, "exit", ExitDelegate);

        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_FOLLOW, para, false);
        if (bExitCurState)
        {
            return;
        }
    }

    void GetFollowCha()
    {
        if (m_follow == null)
        {
            if (followTargetTag == "Player")
            {
                m_follow = Game.myPlayer;
            }
            else
            {
                GameObject g = GameObject.FindGameObjectWithTag(followTargetTag);
                if (g)
                {
                    m_follow = g.GetComponent<Character>();
                }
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

    Vector3 GetRandomTargetPos()
    {
        Vector3 ret = Vector3.zero;

        Vector3 followPos = m_follow.GetCurPos();

        // The offset length is 10% to 50% of followRadius, which is 0.05 to 0.25 with the default
        // 0.5.
        float dis = followRadius * Random.Range(0.1f, 0.5f);

        float angle = Random.Range(0, 360);

        // With int arguments, Random.Range returns a whole number from 0 to 359, which Mathf.Tan
        // takes as radians. The vector (1, 0, tan) is then scaled to length dis, so the offset
        // stays horizontal with a positive x component.
        ret.Set(1, 0, Mathf.Tan(angle));
        ret = ret.normalized * dis;

        ret = ret + followPos;

        return ret;
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        if(bExitCurState)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }
}
