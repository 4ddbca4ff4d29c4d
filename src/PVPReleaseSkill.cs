/*
 * Releases the skill the character can currently cast. OnStart fetches that skill. The first
 * OnUpdate faces the target, enters the skill's action state, calls the skill's OnSkill, clears
 * skillData and returns Running. Later updates keep turning toward the target while a skill state
 * is active, and succeed once it ends. The task fails if the skill's state cannot be entered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("PVP")]
[TaskDescription("释放技能AI")]
public class PVPReleaseSkill : PVPBaseAction {

    SkillData skillData;

    private bool isSkilling;

    public override void OnStart()
    {
        // Null when nothing can be released. In that case the first OnUpdate succeeds at once,
        // unless a skill state is already current.
        skillData = character.GetCanReleaseSkill();
        isSkilling = false;
    }

    public override TaskStatus OnUpdate()
    {
        if ( skillData == null)
        {
            // After release, skillData is null, so this branch follows the skill: it turns toward
            // the target while isSkilling or curStat says a skill is active, and succeeds when
            // neither holds.
            if (isSkilling || curStat == enStat.STAT_ACTION_SKILL)
            {
                Vector3 dir = Vector3.Normalize(target.GetCurPos() - character.GetCurPos());

                character.SetCurDir(dir);
                return TaskStatus.Running ;
            }
            else
            {
                return TaskStatus.Success ;
            }
        }
        
        // The return value of OnSkill is ignored; isSkilling alone decides whether the release
        // went through.
        OnSkill();

        if ( !isSkilling)
        {
            return TaskStatus.Failure;
        }
        character.GetSkillBySkillId((int)skillData.templateID).OnSkill();
        skillData = null;
        return TaskStatus.Running;
    }

    private bool OnSkill()
    {
        Vector3 targetPos = target.GetCurPos();
        targetPos.y = transform.position.y;
        transform.LookAt(targetPos);
        character.SetCurDir(transform.forward);
        int skillId = (int)skillData.templateID;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("skill_id", skillId);
        Vector3 touchPos = target.GetCurPos();// 这里只是给玩家自动战斗在挂机时装的，目前不做太需求，所以传一个目标方的坐标位置就行了
        character.touchPos = touchPos;
        dict.Add("skill_touch_pos", touchPos);

        // GetSkillStat gives this skill's action state. If it is STAT_NONE for any template other
        // than 413001, OnSkill stops and isSkilling stays false, so the task fails.
        curStat = character.GetSkillStat(skillId);
        if ((skillId != 413001) && (curStat == enStat.STAT_NONE))
        {
            return false;
        }

        // Template 413001 always enters STAT_ACTION_ZHAOYUNER_AVATAR, with a dictionary holding
        // only the skill id and with the third argument true, whatever GetSkillStat returned.
        if (skillId == 413001)
        {
            Dictionary<string, object> dict1 = new Dictionary<string, object>();
            dict1.Add("skill_id", skillId);
            isSkilling = character.SetCurActionState(enStat.STAT_ACTION_ZHAOYUNER_AVATAR, dict1, true, false);
        }
        else
        {
            isSkilling = character.SetCurActionState(curStat, dict, false, false);
        }

        return true;
    }

    protected override void OnStateChange(enStat tp, Dictionary<string, object> dict)
    {
        base.OnStateChange(tp, dict);

        // isSkilling stays true only while the reported state is STAT_ACTION_SKILL; any other
        // state change clears it.
        if ( curStat != enStat.STAT_ACTION_SKILL)
        {
            isSkilling = false;
        }
    }

}
