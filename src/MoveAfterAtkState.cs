/*
 * Moves the character a set distance along its facing after an attack, either forward or backward.
 * OnStart enters the MOVE state, reads the distance from GetMovDisAfterAtk, and plays the walk
 * animation, reversed when moving backward. UpdateDelegate adds up the walked distance each frame
 * and switches to IDLE once it exceeds the goal. ExitDelegate, registered as the MOVE state's exit
 * callback, then ends the task with Success. OnEnd removes the callbacks and restores the
 * animation speed.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("AI")]
[TaskDescription("攻击之后移动一段距离")]
class MoveAfterAtkState : BaseState
{
    private float movdis = 0;
    private float tmpMovDis = 0;
    private Vector3 m_dir;
    private Vector3 m_target;
    float movespd;

    float animSpd;
    int reverse = 1;

    public MoveAfterAtkState()
    {
    }

    public MoveAfterAtkState(string name)
        : base(name)
    {
    }

    public override void OnStart()
    {
        initData();
        if ( bExitCurState ) return;

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);

        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false);
        if (bExitCurState)
        {
            return;
        }

        tmpMovDis = 0.0f;

        movdis = m_char.GetMovDisAfterAtk();
        reverse = 1;

        // A negative distance means backward: -2 becomes movdis 2 with reverse -1, which flips
        // both the step direction and the animation speed.
        if(movdis < 0)
        {
            movdis = -movdis;
            reverse = -1;
        }

        m_dir = m_char.GetCurDir();

        PlayAnimation("walk");

        animSpd = m_char.GetAnimSpeed(m_animName);
        m_char.SetAnimationSpeed(m_animName, animSpd * reverse);
    }

    public override void OnEnd()
    {
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", null);
        m_char.SetAnimationSpeed(m_animName, animSpd);
    }

    public override TaskStatus OnUpdate()
    {
        if(bExitCurState)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        float spd = m_char.GetWalkSpeed();

        float curmovedis = Time.deltaTime * spd;
        tmpMovDis = tmpMovDis + curmovedis;

        // Example: a walk speed of 4 and 0.02-second frames add 0.08 per frame. About 25 steps are
        // taken, and the frame that pushes the total above 2 switches to IDLE without taking its
        // own step.
        if (tmpMovDis > movdis)
        {
            m_char.SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
            return true;
        }

        m_char.AddCurPos(m_char.GetCurDir() * curmovedis * reverse);

        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }
}
