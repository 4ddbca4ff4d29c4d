/*
 * Makes the character invincible once when the task starts and reports Success. The flag stays set
 * after the task ends; SetOnDead and SetOnDestroyDelay are where it is turned off.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 设置无敌
/// </summary>
[TaskCategory("AI")]
[TaskDescription("设置无敌")]
public class SetInvincible : BaseState
{
    public SetInvincible()
    {

    }

    public SetInvincible(string name) : base(name)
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

        m_char.invincible = true;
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
