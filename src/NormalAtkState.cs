/*
 * Attack behaviour. After checking that there is a target and that the character is alive, it
 * switches to the attack action state with only an exit callback. It runs until that state is left
 * or the target disappears or can no longer be attacked, then reports Success. The target is
 * rechecked on every tick.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 普通攻击状态
/// </summary>
[TaskCategory("AI")]
[TaskDescription("普通攻击状态")]
class NormalAtkState : BaseState
{
    public NormalAtkState()
    {

    }

    public NormalAtkState(string name) : base(name)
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
        if (!CheckHasTarget())
        {
            // Setting the exit flag without changing state makes the first OnUpdate return
            // Success. A missing target or a dead character therefore skips the attack instead of
            // failing.
            bExitCurState = true;
            return;
        }

        if (m_char.IsDead())
        {
            bExitCurState = true;
            return;
        }

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_ATK, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_ATK, null, false, false);
        if (bExitCurState)
        {
            return;
        }
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        // This is checked before the exit flag, so a target lost mid-attack ends the task on the
        // same tick.
        if (m_char.target == null || !m_char.target.CanBeAtk())
        {
            bExitCurState = true;
        }
        if (bExitCurState)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Running;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }

    public bool WarningDelegate()
    {
        return true;
    }
}
