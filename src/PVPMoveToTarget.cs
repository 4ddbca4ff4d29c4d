/*
 * Moves the character toward its foe until it is closer than atkDis, then enters the attack state
 * and succeeds. OnStart either attacks at once or installs update and exit delegates on the move
 * state and enters it. UpdateDelegate steps toward the target on each move update, and
 * ExitDelegate turns a move that ends before reaching into Failure. OnUpdate reports Running while
 * the move state holds, then the stored status.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("PVP")]
[TaskDescription("移动到对象，到攻击范围时进行下一流程")]
public class PVPMoveToTarget : PVPBaseAction
{
    bool isEnterStat = false;

    [SerializeField]
    float atkDis = 0.1f;
    TaskStatus curTaskStaus = TaskStatus.Failure;

    public override void OnStart()
    {

        if (Vector3.Distance(character.GetCurPos(), target.GetCurPos()) < atkDis)
        {
            isEnterStat = false;
            curTaskStaus = TaskStatus.Success;
            // Already in reach: the task switches to attack and succeeds without moving.
            character.SetCurActionState(enStat.STAT_ACTION_ATK, null, false, false);
        }
        else
        {
            // Delegates are installed before entering the move state, so the move state's first
            // update already runs them.
            character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", this.UpdateDelegate);
            character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
            character.ChangeTarget(target, false);
            isEnterStat = character.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
            if (!isEnterStat)
            {
                curTaskStaus = TaskStatus.Failure;
            }
            else
            {
                character.PlayAnimationByName("run", false);
            }
        }
    }

    public override TaskStatus OnUpdate()
    {
       if ( !isEnterStat)
       {
           return curTaskStaus;
       }
       else
       {
            return TaskStatus.Running ;
       }
    }

    public override void OnEnd()
    {
        character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", null);
    }

    bool UpdateDelegate()
    {
        if (Vector3.Distance(character.GetCurPos(), target.GetCurPos()) < atkDis)
        {
            // Stops the approach inside the update delegate itself, so OnUpdate reports Success on
            // the next tick.
            isEnterStat = false;
            curTaskStaus = TaskStatus.Success;
            character.SetCurActionState(enStat.STAT_ACTION_ATK, null, false, false);
            return false;
        }

        MoveToTarget();
        return false;
    }

    bool ExitDelegate()
    {
        // An exit after reaching the target keeps Success, because UpdateDelegate has already
        // cleared isEnterStat.
        if (isEnterStat)
        {
            curTaskStaus = TaskStatus.Failure;
        }
        isEnterStat = false;
        return false;
    }

}
