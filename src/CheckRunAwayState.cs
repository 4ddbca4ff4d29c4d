/*
 * Succeeds when the character's current target is close enough to flee from. OnStart compares the
 * target distance once against either defaultCheckDis or m_char.GetRunAwayDis(), and OnUpdate
 * reports that result.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("AI")]
[TaskDescription("检测逃跑距离")]
class CheckRunAwayState : BaseState
{
    public CheckRunAwayState()
    {
    }

    public CheckRunAwayState(string name)
        : base(name)
    {
    }

    bool m_bCanRunAway;

    public bool bUseDefault = false;
    
    public float defaultCheckDis = 1.0f;

    public override void OnStart()
    {
        if (!initData())
        {
            return;
        }

        if(CheckHasTarget() == false)
        {
            // With no target, the task exits early. m_bCanRunAway is reset on this path.
            m_bCanRunAway = false;
            bExitCurState = true;
            return;
        }

        m_bCanRunAway = false;

        Check();
    }

    void Check()
    {
        if(m_char.target)
        {
            float range = Vector3.Distance(m_char.GetTargetPos(), m_char.GetCurPos());

            // bUseDefault picks the fixed inspector distance over the character's own. With
            // defaultCheckDis 1.0, a target 0.8 away gives Success and one exactly 1.0 away gives
            // Failure.
            if (bUseDefault)
            {
                m_bCanRunAway = (range < defaultCheckDis);
            }
            else
            {
                m_bCanRunAway = (range < m_char.GetRunAwayDis());
            }
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (m_bCanRunAway)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
