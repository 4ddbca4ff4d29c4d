/*
 * Decides whether this character's alarm has gone off, as a behaviour-tree condition: OnStart
 * measures once, and OnUpdate reports Success while the target is inside the alarm radius and
 * Failure otherwise. A character without an alarm, or whose alarm has already fired, passes. The
 * first time the target comes within range, m_char.m_bTriggerAlarm is set, so later runs skip the
 * distance test and succeed.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Random = UnityEngine.Random;

[TaskCategory("AI")]
[TaskDescription("预警区域检测")]
class CheckAlarmState : BaseState
{
    private Character m_target;

    private bool m_bInAlarmArea;

    public string targetTag = "Player";

    public CheckAlarmState()
    {
    }

    public CheckAlarmState(string name)
        : base(name)
    {
    }

    public override void OnStart()
    {
        initData();
        if (bExitCurState) return;

        m_bInAlarmArea = false;

        m_target = m_char.target;

        // A target that can no longer be attacked is dropped both here and on the character, so
        // GetTarget looks one up again.
        if (m_target != null && m_target.CanBeAtk() == false)
        {
            m_target = null;
            m_char.ChangeTarget(null);
        }

        if(m_char.m_bHasAlarm && m_char.m_bTriggerAlarm == false)
        {
            
            GetTarget();
            Check();
        }
        else
        {
            m_bInAlarmArea = true;
        }
    }

    private void GetTarget()
    {
        if(m_target == null)
        {
            if (targetTag == "Player")
            {
                m_target = Game.myPlayer;
            }
            else
            {
                GameObject g = GameObject.FindGameObjectWithTag(targetTag);
                if (g)
                {
                    m_target = g.GetComponent<Character>();
                }
            }
        }
    }

    void Check()
    {
        if(m_target)
        {
            float range = Vector3.Distance(m_target.GetCurPos(), m_char.GetCurPos());
            // The comparison is strict: with a radius of 5, a target exactly 5 away does not
            // trigger the alarm.
            m_bInAlarmArea = (range < m_char.m_alarmRadius);

            if (m_bInAlarmArea) m_char.m_bTriggerAlarm = true;
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (m_bInAlarmArea)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;  
        }
    }
}
