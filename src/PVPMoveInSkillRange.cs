/*
 * Moves toward the target until it is within range of the skill the character can currently
 * release. With no such skill the task fails. Four listed template IDs skip movement and succeed
 * at once. Any other skill enters the move state, where MoveToTarget runs on every update. The
 * task succeeds once the distance drops below the skill's range_R divided by 100, and fails if the
 * move state exits first.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("PVP")]
[TaskDescription("移动到技能范围")]
public class PVPMoveInSkillRange: PVPBaseAction
{

    /// <summary>
    /// True only when movement is needed and the move state was entered. It is false for the listed
    /// template IDs, and also when entering the state fails; in both cases OnUpdate succeeds
    /// immediately.
    /// </summary>
    bool isATKSkill;
    float dis;

    SkillData skillData;

    bool hasSkill = true;

    public override void OnStart()
    {
        skillData = character.GetCanReleaseSkill();
        if ( skillData != null)
        {
            hasSkill = true;
            int id = (int)skillData.templateID;
            if ((id== 400601) || (id == 400105) || (id == 401401) || (id == 400102))
            {
                isATKSkill = false;
            }
            else 
            {
                isATKSkill = true;
                 // range_R is divided by 100, so 350 gives 3.5 units.
                 dis = (float)skillData.range_R / 100f;
                 character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", this.UpdateDelegate);
                 character.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
                 isATKSkill = character.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
                    if (isATKSkill)
                    {
                        character.PlayAnimationByName("run", false);
                    }
            }
        }
        else
        {
            hasSkill = false;
        }
    }

    bool ExitDelegate()
    {
        // Leaving the move state clears hasSkill, so the next OnUpdate fails.
        hasSkill = false;
        return false;
    }

    bool UpdateDelegate()
    {
        MoveToTarget();

        return false;
    }

    public override TaskStatus OnUpdate()
    {
        if ( !hasSkill )
        {
            return TaskStatus.Failure ;
        }

        if ( isATKSkill )
        {
            if (GetDistance() < dis)
            {
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Running;
            }
        }
        else
        {
            return TaskStatus.Success;
        }
    }
}
