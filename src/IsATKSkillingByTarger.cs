/*
 * Behavior-tree condition that succeeds while the opposing character reports an active attack
 * skill, and fails otherwise.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("PVP")]
[TaskDescription("对方是否在主动技能之中")]
public class IsATKSkillingByTarger : PVPBaseConditional {

    public override TaskStatus OnUpdate()
    {
        if (target.IsATKSkilling())
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure ;
        }

    }

}
