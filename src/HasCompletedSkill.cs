/*
 * PVP condition that succeeds while GetCanReleaseSkill returns a non-null skill and fails
 * otherwise. It keeps no state between ticks.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;


/// <summary>
/// 是否有可以释放的技能
/// </summary>
[TaskCategory("PVP")]
[TaskDescription("是否有可以释放的技能")]
public class HasCompletedSkill : PVPBaseConditional
{
	public HasCompletedSkill()
    {
    }

	public override TaskStatus OnUpdate()
	{
        SkillData sd = character.GetCanReleaseSkill();
        if (sd != null)
        {
            return TaskStatus.Success;
        }
        
        return TaskStatus.Failure;
	}
}
