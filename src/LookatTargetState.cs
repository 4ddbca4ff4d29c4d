/*
 * Turns the character on the horizontal plane toward its target. It returns Running until the
 * facing is within minAngle degrees, and Success after that. With no target it stays Running.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("AI")]
[TaskDescription("移动状态")]
class LookatTargetState : BaseState
{
    private float minAngle = 0.3f;

    public LookatTargetState()
    {
    }

    public LookatTargetState(string name)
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
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        if(Rotate2Target())
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }

    private bool Rotate2Target()
    {
        bool ret = false;
        if (m_char.target != null)
        {
            Vector3 dir = m_char.targetTransform.position - m_char.myTransform.position;
            dir.y = 0;
            dir = Vector3.Normalize(dir);

            Quaternion qua = Quaternion.LookRotation(dir);
           
            // Each frame moves a fraction of Time.deltaTime * 20 of the way to the goal, about a
            // third at 60 frames per second, so the turn eases in rather than snapping.
            m_char.SetCurRotation(Quaternion.Lerp(m_char.GetCurRotation(), qua , Time.deltaTime * 20));

            Vector3 curForward = m_char.myTransform.forward;
            float dis = Vector3.Angle(curForward, dir);
            if(dis > -minAngle && dis < minAngle)
            {
                ret = true;
            }
        }
        return ret;
    }
}
