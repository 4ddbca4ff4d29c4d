/*
 * Behaviour-tree condition that succeeds when the owning Character reports a usable skill and
 * fails otherwise. OnStart fills the character and transform references lazily from the same
 * GameObject, so OnUpdate depends on OnStart having run first.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 检测是否有可释放的技能
/// </summary>
[TaskCategory("AI")]
[TaskDescription("检测是否有可释放的技能")]
public class CheckHasSkillCanUse : Conditional
{
    public Character m_char;
    protected Transform m_transform;

    public CheckHasSkillCanUse()
    {
        
    }

    public override void OnAwake()
    {
        
    }

	public override void OnStart()
	{
        if (m_char == null)
        {
            m_char = GetComponent<Character>();
        }
        if (m_transform == null)
        {
            m_transform = transform;
        }
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        // A non-null SkillItem means some skill can be cast. The item itself is not kept.
        SkillItem useSkill = m_char.GetCanUseSkill();
        if (useSkill != null)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
