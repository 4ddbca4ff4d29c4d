/*
 * Behaviour-tree node that closes in on the target with a shield action active. OnStart decides up
 * front: no target gives Failure, no shield skill ends the node, a target already inside attack
 * range gives Success, and one beyond walk range gives Failure. Otherwise it enters the shield
 * action state with the skill arguments and walks. The state machine then calls UpdateDelegate on
 * each step, moving toward the target until it leaves walk range (Failure) or reaches attack range
 * (Success).
 */
using UnityEngine;
using System.Collections.Generic;

[BehaviorDesigner.Runtime.Tasks.TaskDescription("开盾"), BehaviorDesigner.Runtime.Tasks.TaskCategory("AI")]
class ShieldState : BaseState
{
    private float walkDis;
    private float atkDis;


    public ShieldState()
    {
    }

    public ShieldState(string name) : base(name)
    {
    }


    public override void OnStart()
    {
        // Default result that later branches override; a character with no shield skill ends the
        // node with this Success.
        retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        if (!initData())
        {
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            return;
        }
        if (!CheckHasTarget())
        {
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            bExitCurState = true;
            return;
        }

        SkillItem shieldSkill = m_char.GetShieldSkill();
        if (shieldSkill == null)
        {
            bExitCurState = true;
            return;
        }

        walkDis = m_char.GetWalkDis();
        atkDis = m_char.GetAtkDis();
        float d = GetDistance();
        if (d < atkDis)
        {
            bExitCurState = true;
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
            return;
        }
        else if (d > walkDis)
        {
            bExitCurState = true;
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            return;
        }

        int skillId = shieldSkill.templateID;
        // Fixed buff id, passed to the shield action state along with the skill's own template id
        // and level.
        int buffId = 450020;
        int skillLvl = (int)shieldSkill.level;
        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("skill_id", skillId);
        args.Add("buff_id", buffId);
        args.Add("skill_lvl", skillLvl);

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_SHIELD, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_SHIELD, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_SHIELD, args);
        if (bExitCurState)
            return;

        PlayAnimation("walk");
    }

    public override void OnEnd()
    {
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_SHIELD, "update", null);
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (bExitCurState)
            return retTaskStatus;
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        if (m_char.target == null)
        {
            bExitCurState = true;
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            return true;
        }

        setDir(1);
        float ws = m_char.GetWalkSpeed();
        m_char.Move(m_char.GetCurDir(), ws);

        float tmpDis = GetDistance();
        // A walkDis of zero or below disables the out-of-range failure. The distance is measured
        // after this step's move.
        if (walkDis > 0 && tmpDis > walkDis)
        {
            bExitCurState = true;
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            return true;
        }
        if (tmpDis < atkDis)
        {
            // Turns to face the target before ending with Success.
            m_char.LookToTarget(m_char.targetTransform);
            bExitCurState = true;
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        }

        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }
}
