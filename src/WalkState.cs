/*
 * Moves a character toward its target at walk speed as a behavior task, working through the move
 * action state's update and exit delegates. OnStart registers these delegates and OnEnd clears
 * them. On each state update, UpdateDelegate faces the target. It steps forward while the target
 * lies between attack and walk distance, fails once the target is beyond walk distance, and
 * succeeds once the target is inside attack distance and the character faces it. OnUpdate reports
 * Running until a start check or a delegate sets bExitCurState.
 */
using UnityEngine;

[BehaviorDesigner.Runtime.Tasks.TaskDescription("移动状态"), BehaviorDesigner.Runtime.Tasks.TaskCategory("AI")]
class WalkState : BaseState
{
    private float walkDis;
    private float atkDis;
    /// <summary>
    /// Facing tolerance in degrees passed to CheckForwardAngle.
    /// </summary>
    private float m_minAngle = 15f;


    public WalkState()
    {
    }

    public WalkState(string name) : base(name)
    {
    }


    public override void OnAwake()
    {

    }

    public override void OnStart()
    {
        if (!initData())
            return;

        if (!CheckHasTarget())
        {
            bExitCurState = true;
            return;
        }

        if (m_char.IsDead())
        {
            bExitCurState = true;
            return;
        }

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
        // If the move state is refused, the task exits at once, and the delegates stay registered
        // until OnEnd clears them.
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE);
        if (bExitCurState)
            return;

        PlayAnimation("walk");

        // Both distances are read once here, so changes during the walk are not seen.
        walkDis = m_char.GetWalkDis();
        atkDis = m_char.GetAtkDis();

        // Same PvP shrink of the attack distance as in RunState.
        if (LevelData.IsPVPMode)
        {
            atkDis -= 0.1f;
        }
    }

    public override void OnEnd()
    {
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", null);
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        // retTaskStatus is never set on the early-exit paths here, so it keeps whatever value was
        // last left.
        if (bExitCurState)
            return retTaskStatus;
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        if (!CheckHasTarget())
        {
            // This only switches to idle; bExitCurState is left for ExitDelegate to set.
            m_char.SetCurActionState(enStat.STAT_ACTION_IDLE);
            return true;
        }
        setDir(1);

        float tmpDis = GetDistance();
        if (tmpDis < atkDis)
        {
            Vector3 targetDir = m_char.targetTransform.position - m_char.myTransform.position;
            // Zeroing y keeps height differences out of the facing angle.
            targetDir.y = 0;
            targetDir = Vector3.Normalize(targetDir);
            // Within attack range it hands over only when facing within 15 degrees, or when the
            // current attack hits all around; otherwise it turns toward the target.
            if (CheckForwardAngle(m_char.myTransform.forward, targetDir, m_minAngle) || m_char.IsCurAtkSelfRound())
            {
                m_char.SetTargetTouchPos();
                bExitCurState = true;
                retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
                return true;
            }
            Quaternion targetRotation = Quaternion.LookRotation(targetDir);
            // The turn closes a fraction of the gap each update: at 60 fps, 8/60 is about 0.13.
            m_char.SetCurRotation(Quaternion.Lerp(m_char.GetCurRotation(), targetRotation, Time.deltaTime * 8));
        }
        else if (tmpDis > walkDis)
        {
            bExitCurState = true;
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            return true;
        }
        else
        {
            float ws = m_char.GetWalkSpeed();
            m_char.Move(m_char.GetCurDir(), ws);
        }

        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }

    private bool CheckForwardAngle(Vector3 forward1, Vector3 forward2, float minAngle)
    {
        bool flag = false;
        // Vector3.Angle returns 0 to 180, and the bound is strict: 14.9 passes, 15 fails.
        float angle = Vector3.Angle(forward1, forward2);
        flag = angle < minAngle && angle > -minAngle;
        return flag;
    }
}
