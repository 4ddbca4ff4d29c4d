/*
 * Movement behaviour for the newer AI. It enters the move action state, plays the run animation
 * and, each frame after setDir(1), moves the character along its current direction at its move
 * speed. It keeps running until leaving the move state calls the exit callback, then reports
 * Success. OnEnd clears the callbacks.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 新AI移动状态
/// </summary>
[TaskCategory("AI")]
[TaskDescription("新AI移动状态,mov_type 1:向主角移动, 2:向前移动, 3:向后移动, 4:随机移动")]
class NewMoveState : BaseState
{
    private string moveAnim;
    public int mov_type = 4;
    public float mov_spd = 0.5f;
    private float recordAnimSpeed = 1f;
    public NewMoveState()
    {

    }

    public NewMoveState(string name) : base(name)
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

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
        // If the switch is refused, bExitCurState is already true, so the first OnUpdate returns
        // Success without any movement.
        if (bExitCurState)
        {
            return;
        }

        PlayAnimation("run");
        PlayAnimBySpeed(mov_spd);
    }

    public override void OnEnd()
    {
        // Clearing the callbacks stops this task's UpdateDelegate from driving the character after
        // the task ends, even if the move state stays active.
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", null);
    }

    public override TaskStatus OnUpdate()
    {
        // Here, ending the state always counts as Success, unlike the idle and random tasks, which
        // return the stored result.
        if (bExitCurState)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        setDir(1);
        float moveSpeed = m_char.GetMoveSpeed();
        // The direction comes from the character itself. This task supplies only the speed and the
        // per-frame step.
        m_char.Move(m_char.GetCurDir(), moveSpeed);

        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }

    private void PlayAnimBySpeed(float speed)
    {
        float moveRunSpeed = m_char.GetMoveSpeed();
        float moveDefaultRunSpeed = m_char.GetWalkSpeed();
    }

    private void EndPlayAnimBySpeed()
    {

    }
}
