/*
 * Acts only after a scene-object collision has raised the shared flag. It then enters the move
 * state and heads toward the world origin until parameter 850072 seconds of move-state updates
 * have passed, and then succeeds. Without the flag, or if the move state cannot be entered, the
 * task fails. The flag is cleared only when movement actually starts.
 */
using System;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("PVP")]
[TaskDescription("往屏幕中心移动，时间范围内")]
public class PVPMoveToCenter : PVPBaseAction
{

  bool isEnterStat = false;
  /// <summary>
  /// Countdown that is decremented only inside Move, so time counts only while the move state's
  /// update runs.
  /// </summary>
  float timeParam = 2;
  TaskStatus curTaskStaus = TaskStatus.Running;

    public override void OnStart()
    {
        
        if (  isCollisionSceneObj)
        {
            timeParam = StaticGlobal_parameter.Instance().GetParam(850072);
            character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", Move);
            character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);

            isEnterStat = character.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
            if (isEnterStat)
            {
                // Cleared only on a successful entry, so a failed attempt leaves the flag set for
                // the next run.
                isCollisionSceneObj = false;
                character.PlayAnimationByName("run", false);
            }

            curTaskStaus = TaskStatus.Running;
        }
        else
        {
            isEnterStat = false;
        }

    }

    public override TaskStatus OnUpdate()
    {
        if (isEnterStat)
        {
            return curTaskStaus;
        }
        else
        {
            return TaskStatus.Failure ;
        }
    }

    bool Move()
    {
        timeParam -= Time.deltaTime;
        if (timeParam < 0)
        {
            // Success is recorded, but Move still takes its step this frame, and OnUpdate reports
            // Success on the next call.
            curTaskStaus = TaskStatus.Success;
        }
        // Heads toward the world origin, with y cleared after normalising to keep the motion
        // horizontal.
        Vector3 movedir = Vector3.Normalize(Vector3.zero - character.GetCurPos());
        movedir.y = 0;
        character.Move(movedir, character.GetMoveSpeed());
        character.SetCurDir(movedir);
        return true;
    }
    bool ExitDelegate()
    {
        isEnterStat = false;
        return false;
    }


}
