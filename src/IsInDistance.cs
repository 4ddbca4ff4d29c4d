/*
 * Condition that succeeds when the target is nearer than a distance read on awake from global
 * parameter 850071.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("PVP")]
[TaskDescription("敌人是否在我方的范围之内")]
public class IsInDistance : PVPBaseConditional
{

    private float distance = 2;

    public override void OnAwake()
    {
        // The parameter is divided by 100, so 250 gives 2.5 units; the default 2 holds only until
        // OnAwake runs.
        distance = StaticGlobal_parameter.Instance().GetParam(850071) / 100f;
    }

    public override TaskStatus OnUpdate()
    {
        if ( Vector3.Distance(transform.position, target.transform.position) < distance)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure ;
        }
    }
}
