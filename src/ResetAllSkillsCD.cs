/*
 * Resets all of the character's skill cooldowns once when the task starts, then succeeds. If
 * initData reports failure, OnStart does nothing and OnUpdate returns whatever retTaskStatus
 * already holds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 重置技能cd
/// </summary>
[TaskCategory("AI")]
[TaskDescription("重置技能cd")]
public class ResetAllSkillsCD : BaseState
{
    public ResetAllSkillsCD()
    {

    }

    public ResetAllSkillsCD(string name) : base(name)
    {

    }

    public override void OnAwake()
    {
        initData();
    }

    public override void OnStart()
    {
        if (!initData())
        {
            return;
        }

        m_char.ResetAllSkillsCD();
        retTaskStatus = TaskStatus.Success;
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        return retTaskStatus;
    }
}
