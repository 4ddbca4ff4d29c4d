/*
 * PVP condition that succeeds when the current target can release an attack skill and fails
 * otherwise. It is checked fresh on each tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 敌人是否有主动攻击技能
/// </summary>
[TaskCategory("PVP")]
[TaskDescription("敌人是否有主动攻击技能")]
public class HasSkillByTarget : PVPBaseConditional
{
	public HasSkillByTarget()
    {
    }

	public override TaskStatus OnUpdate()
	{
        if (target.CanReleaseATKSkill())
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
	}
}
