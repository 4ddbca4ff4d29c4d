/*
 * Dodge action. On start, a random roll from 0 to 100 is checked against parameters 850069 and
 * 850068 to choose between running, rolling and failing. For a run or a roll, the character first
 * faces the target and then turns by a random angle between minAngle and maxAngle. Running
 * installs RunDodge as the move state's update delegate and reverses direction on scene
 * collisions. Rolling goes through Roll into the dodge state, with a one-second gap between
 * accepted rolls. OnUpdate keeps the task running only while the state is active and the target is
 * still using an attack skill; OnEnd removes both delegates.
 */
using System;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskDescription("闪躲技能AI")]
[TaskCategory("PVP")]
public class PVPDodgeSkill : PVPBaseAction
{
    private Vector3 dir;
    private Quaternion rotate;

    /// <summary>
    /// True while the move or dodge state entered at start is active. ExitDelegate clears it when
    /// the dodge state exits.
    /// </summary>
    private bool isEnterStat = false;
    /// <summary>
    /// minAngle and maxAngle bound, in degrees, the random turn away from facing the target. They
    /// are replaced on awake by parameters 850073 and 850074.
    /// </summary>
    float minAngle = 60;
    float maxAngle = 60;

    /// <summary>
    /// Holds the time of the last accepted roll. The starting value 1.5 means no roll is accepted
    /// before Time.time passes 2.5.
    /// </summary>
    float timeParam = 1.5f;
    /// <summary>
    /// Minimum number of seconds between accepted rolls.
    /// </summary>
    const float rollTimeParam = 1f;

    TaskStatus curStatus;

    //  奔跑方向，当碰到障碍物的时候改变奔跑方向
    float dirByRun = 1;

    public override void OnAwake()
    {
        base.OnAwake();
        minAngle = StaticGlobal_parameter.Instance().GetParam(850073);
        maxAngle = StaticGlobal_parameter.Instance().GetParam(850074);
    }

    public override void OnStart()
    {
        // With int arguments the upper bound is excluded, so the value runs from 0 to 100.
        int randomValue = UnityEngine.Random.Range(0, 101);

        float run = StaticGlobal_parameter.Instance().GetParam(850069);
        // roll is a cumulative threshold. With run at 30 and parameter 850068 at 40, values 0 to
        // 29 run, 30 to 69 roll, and 70 to 100 fail.
        float roll = StaticGlobal_parameter.Instance().GetParam(850068) + run;
       
        if (randomValue < run )
        {
            character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", RunDodge);
            isEnterStat = character.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);

            if (isEnterStat)
            {
                dirByRun = 1;
                curStatus = TaskStatus.Running;
                character.PlayAnimationByName("run", false);
            }
            else
            {
                curStatus = TaskStatus.Failure ;
            }

        }
        else
            if (randomValue < roll)
            {
                //  在不到闪避的间隔时间内就不进行动作，直接返回失败
                float timeSpace = Time.time - timeParam;
                if ( timeSpace >  rollTimeParam)
                {
                    // Running here only lets the facing code below run; Roll then sets the final
                    // status.
                    curStatus = TaskStatus.Running;
                    timeParam = Time.time;
                }
                else
                {
                    curStatus = TaskStatus.Failure;
                }
            }
            else
            {
                curStatus = TaskStatus.Failure;
                return;
            }

        if ( curStatus != TaskStatus.Failure)
        {
            // The target position is brought to this transform's height so that LookAt turns the
            // character only horizontally.
            dir = target.GetCurPos();
            dir.y = transform.position.y;
            transform.LookAt(dir);

            // Random.Range with floats includes both ends. The defaults are equal, which gives a
            // fixed 60-degree turn.
            float param = UnityEngine.Random.Range(minAngle, maxAngle);
            transform.rotation *= Quaternion.Euler(0, param , 0);

            // Saved so that RunDodge can apply this heading, or its reverse, on every update.
            rotate = transform.rotation;
            // The dodge state pushes along the current direction on entry, so the roll starts
            // once the facing is turned.
            if (randomValue >= run)
            {
                Roll();
            }
        }
    }

    public override void OnEnd()
    {
        base.OnEnd();
        // Both delegates are cleared whichever branch ran, so the character's states stop calling
        // into this task.
        character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        character.SetActionStatDelegates(enStat.STAT_ACTION_DODGE, "exit", null);
    }

    private void Roll()
    {
        // Without enough SP the dodge state is not entered, and the task fails.
        if (character.HasSPToRoll())
        {
            character.SetCurDir(transform.forward);
            character.SetActionStatDelegates(enStat.STAT_ACTION_DODGE, "exit", ExitDelegate);
            isEnterStat = character.SetCurActionState(enStat.STAT_ACTION_DODGE, null, false, false);
        }
        else
        {
            this.isEnterStat = false;
        }

        if (!isEnterStat)
        {

            curStatus = TaskStatus.Failure;
        }
        else
        {
            curStatus = TaskStatus.Running;
        }
    }

    private bool ExitDelegate()
    {
        // Marks the dodge as over, so the next OnUpdate fails.
        isEnterStat = false;
        return false;
    }

    public override TaskStatus OnUpdate()
    {
        // Fails if the state was never entered or has already exited.
        if (!isEnterStat)
        {
            return TaskStatus.Failure ;
        }

        // Keeps going only while the target is still in an attack skill, and fails as soon as that
        // ends.
        if ( target.IsATKSkilling())
        {
            return curStatus;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }

    bool RunDodge()
    {
        Quaternion roundRot = rotate;
        // When dirByRun is -1, the saved heading is turned by 180 degrees, so each scene collision
        // reverses the run.
        if ( dirByRun == -1)
        {
            roundRot = rotate * Quaternion.Euler(new Vector3(0, 180, 0));
        }
        transform.rotation = roundRot ;
        character.Move(transform.forward, character.GetMoveSpeed());
        character.SetCurDir(transform.forward);
        curStatus = TaskStatus.Running ;
        return false;
    }

    protected override void OnCollisionSceneObj()
    {
        base.OnCollisionSceneObj();
        dirByRun = -dirByRun;
    }
}
