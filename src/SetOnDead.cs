/*
 * Carries out a death in one step when the task starts. It clears invincibility, releases death
 * data and runs the base death handling. It then hides the character and plays the death effect
 * for its dead-mode type at its position, texture and scale, then succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 设置死亡
/// </summary>
[TaskCategory("AI")]
[TaskDescription("设置死亡")]
public class SetOnDead : BaseState
{
    public SetOnDead()
    {

    }

    public SetOnDead(string name) : base(name)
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

        // Invincibility is cleared before the death calls because tasks such as BomberPrepare and
        // SetInvincible may have set it.
        m_char.invincible = false;
        m_char.ReleaseDataOnDead();
        m_char.BaseOnDead();
        
        m_char.Hide();
        int deadMode = m_char.GetDeadModeType();
        SplitBloodManager.instance.EnemyDeadEffect(m_char, deadMode, m_char.GetCurPos(), m_char.GetMainTexture(), m_char.GetScale(), UnityEngine.Vector3.zero);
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
