/*
 * Condition that fails when the character can release a skill at the target, and succeeds when it
 * cannot.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskDescription("有技能 且 在自身技能范围内")]
[TaskCategory("PVP")]
public class IsInSkillRange : PVPBaseConditional
{
    public override TaskStatus OnUpdate()
    {
       if (character.CanReleaseSkill(target))
       {
           return TaskStatus.Failure;
       }
       else
       {
           return TaskStatus.Success ;
       }
    }

}
