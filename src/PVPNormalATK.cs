/*
 * Normal attack action. On start it enters the attack state unless the character is already in it.
 * It then takes one step toward the target and turns to face it horizontally. After one second of
 * updates the task succeeds. It reports failure earlier if the attack state cannot be entered, or
 * if the character's state changes to anything other than attack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("PVP")]
[TaskDescription("PVP 普通攻击")]
public class PVPNormalATK : PVPBaseAction {

    TaskStatus curStatus = TaskStatus.Running ;

    float timeParam = 1.0f;

    public override void OnStart()
    {
        // Reset on each start so that every attack lasts one second of task updates.
        timeParam = 1f;
        curStatus = TaskStatus.Running;
        // curStat comes from the base class's state events. When the character is already
        // attacking, the state is not entered again; only the approach and the facing are
        // repeated.
        if (curStat != enStat.STAT_ACTION_ATK)
        {
            if (character.SetCurActionState(enStat.STAT_ACTION_ATK, null, false, false))
            {
                curStatus = TaskStatus.Running;
                MoveToTarget();
                Vector3 dir = Vector3.Normalize(target.GetCurPos() - character.GetCurPos());
                dir.y = 0;
                Quaternion roundRot = Quaternion.LookRotation(dir);
                character.SetCurRotation(roundRot);
            }
            else
            {
                curStatus = TaskStatus.Failure;
            }
        }
        else
        {
            MoveToTarget();
            Vector3 dir = Vector3.Normalize(target.GetCurPos() - character.GetCurPos());
            dir.y = 0;
            Quaternion roundRot = Quaternion.LookRotation(dir);
            character.SetCurRotation(roundRot);
        }
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus  OnUpdate()
    {
        timeParam -= Time.deltaTime;
        // After the timer runs out, the result is Success even if a state change had already set
        // Failure.
        if ( timeParam < 0)
        {
            return TaskStatus.Success;
        }
        else
        {
            return curStatus;
        }
    }

    protected override void OnStateChange(enStat tp, Dictionary<string, object> dict)
    {
        base.OnStateChange(tp, dict);

        // Any change away from the attack state makes the following updates return Failure until
        // the timer runs out.
        if (curStat != enStat.STAT_ACTION_ATK)
        {
            curStatus = TaskStatus.Failure;
        }
    }

}
