/*
 * Strafing move action. On start it enters the move state with Move as the update delegate and
 * picks a side at random. Each tick, Move faces the target, turns 90 degrees to that side and
 * steps along the new facing. The task succeeds once the character is nearer than parameter 850071
 * divided by 100. It fails after the number of seconds in parameter 850072, or when the move state
 * exits. A hit on layer 14 switches the side.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskDescription("PVP 切角移动 AI，当距离小于配值，走下一个流程；当时间超过配值，跳出逻辑")]
[TaskCategory("PVP")]
public class PVPMove : PVPBaseAction {

    /// <summary>
    /// Countdown in seconds, reset from parameter 850072 on each start.
    /// </summary>
    float timeParam = 2;
    TaskStatus curTaskStaus = TaskStatus.Running;
    float dirRotate = 1;  // 1 左， -1 右

    float distance = 2;

    public override void OnAwake()
    {
        base.OnAwake();
        distance = StaticGlobal_parameter.Instance().GetParam(850071) / 100f;
    }

    /// <summary>
    /// Empty handler that is registered in OnStart and removed in OnEnd.
    /// </summary>
    private void RefreshHP(float cur, float changeValue, float max)
    {
    }

    public override void OnStart()
    {
        timeParam = StaticGlobal_parameter.Instance().GetParam(850072);

        character.LoginEventOnPropChange(RefreshHP, GlobalDef.NewHeroProperty.PRO_HP);
        character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", Move);
        character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);

        bool isEntered = character.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
        // If the move state cannot be entered, the task fails; OnEnd still clears the delegates
        // set above.
        if (!isEntered)
        {
            curTaskStaus = TaskStatus.Failure;
            return;
        } 

        curTaskStaus = TaskStatus.Running;
        character.PlayAnimationByName("run", false);

        // The side is picked through KMTools.OddsByInt(50). A value of 1 or -1 turns the heading
        // by +90 or -90 degrees from facing the target.
        if ( KMTools.OddsByInt(50))
        {
            dirRotate = 1;
        }
        else
        {
            dirRotate = -1;
        }
    }

    public override TaskStatus OnUpdate()
    {
        return TimeCount() ;
    }

    public override void OnEnd()
    {
        character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", null);

        character.LogoutEventOnPropChange(RefreshHP, GlobalDef.NewHeroProperty.PRO_HP);
    }

    private TaskStatus TimeCount()
    {
        timeParam -= Time.deltaTime;
        // The timeout takes precedence: once timeParam drops below zero, the task fails even if
        // Move had set Success.
        if (timeParam < 0 )
        {
            return TaskStatus.Failure ;
        }
        return curTaskStaus;
    }

    bool Move()
    {
        Vector3 dir = target.GetCurPos();
        dir.y = transform.position.y;
        transform.LookAt(dir);
        // The 90-degree turn makes the step go sideways relative to the target rather than toward
        // it.
        transform.rotation *= Quaternion.Euler(0, dirRotate * 90, 0);

        // Steps by move speed times frame time through AddCurPos, whereas MoveToTarget calls Move.
        float value  = Time.deltaTime * character.GetMoveSpeed();
        character.AddCurPos(value * transform.forward);
        character.SetCurDir(transform.forward);
        // dir holds the target position at this height, so this is a horizontal distance. With
        // parameter 850071 at 200, success comes below 2 units.
        if (Vector3.Distance(transform.position, dir) < distance)
        {
            curTaskStaus = TaskStatus.Success;
        }
        return true;
    }

    /// <summary>
    /// This overrides the base handler without calling it, so a hit on layer 14 only switches the
    /// side and does not set the shared collision flag.
    /// </summary>
    public override void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 14)
        {
            dirRotate = -dirRotate;
        }
    }

    bool ExitDelegate()
    {
        // Leaving the move state by any other route makes the task fail.
        curTaskStaus = TaskStatus.Failure;
        return false;
    }
}
