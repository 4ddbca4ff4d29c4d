/*
 * Behaviour-tree node that casts one usable skill. For template 440403, OnStart first sends the
 * character to a random configured waypoint, then OnUpdate rotates it toward a configured point,
 * and only then is the skill state entered; other skills enter it at once. EnterSkillState maps
 * the skill to its action state, registers the exit callback, switches state and triggers the
 * skill. Bosses also show an area warning, which a timed callback or OnEnd hides. The node stays
 * Running until the exit callback fires.
 */
using UnityEngine;
using System.Collections.Generic;

[BehaviorDesigner.Runtime.Tasks.TaskDescription("技能状态"), BehaviorDesigner.Runtime.Tasks.TaskCategory("AI")]
class SkillState : BaseState
{
    private enStat curStat;
    private SkillItem curSkill;

    private bool bMoveToWayPoint;
    private bool bRotate;
    private bool bWarning;

    private Vector3 roadWayPoint = Vector3.zero;
    private Vector3 targetPoint = Vector3.zero;
    /// <summary>
    /// movSpd is derived later as distance / moveTime; for example, a waypoint 6 units away with
    /// moveTime 1 gives 6.
    /// </summary>
    private float moveTime = 1f;
    private float movSpd = 1.0f;
    /// <summary>
    /// Arrival tolerance for the waypoint, paired with minAngle, the tolerance in degrees for the
    /// final facing.
    /// </summary>
    private float minDis = 0.05f;
    private float minAngle = 5f;

    private Vector3 rotateTo = Vector3.zero;

    public SkillState()
    {
    }

    public SkillState(string name) : base(name)
    {
    }

    public override void OnAwake()
    {

    }

    public override void OnStart()
    {
        curStat = enStat.STAT_NONE;
        if (!initData())
            return;

        if (m_char.IsDead())
        {
            bExitCurState = true;
            return;
        }
        retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;

        curSkill = m_char.GetCanUseSkill();
        if (curSkill == null)
        {
            retTaskStatus = BehaviorDesigner.Runtime.Tasks.TaskStatus.Failure;
            bExitCurState = true;
            return;
        }

        if (curSkill.templateID == 440403)
        {
            List<Transform> configOtherPos = LevelFlowCtrl.instance.GetConfigOtherPos();
            // Unity's integer Random.Range excludes its upper bound, so the waypoint comes from
            // indices 1..Count-1 and index 0 is kept as the point to face. With 4 configured
            // points, the waypoint is index 1, 2 or 3.
            int randIdx = Random.Range(1, configOtherPos.Count);
            targetPoint = configOtherPos[0].position;
            roadWayPoint = configOtherPos[randIdx].position;
            float dis = Vector3.Distance(m_transform.position, roadWayPoint);
            movSpd = dis / moveTime;
            // The facing direction runs from the waypoint toward the target point, flattened to
            // the ground plane and normalised.
            rotateTo = targetPoint - roadWayPoint;
            rotateTo.y = 0;
            rotateTo = Vector3.Normalize(rotateTo);
            bMoveToWayPoint = true;
            bRotate = false;
            tempTime = 0;
        }
        else
        {
            bMoveToWayPoint = false;
            bRotate = false;
            EnterSkillState();
        }

        if (bExitCurState)
            return;
    }

    private void EnterSkillState()
    {
        int skillId = curSkill.templateID;
        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add("skill_id", skillId);

        Vector3 touchPos = m_char.touchPos;
        args.Add("skill_touch_pos", touchPos);

        curStat = m_char.GetSkillStat(skillId);
        // When no action state exists for the skill, its priority is raised and the node ends with
        // the Success set in OnStart.
        if (curStat == enStat.STAT_NONE)
        {
            curSkill.AddPriority();
            bExitCurState = true;
            return;
        }

        m_char.SetActionStatDelegates(curStat, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(curStat, args);
        if (!bExitCurState)
        {
            SkillItem curSkillItem = m_char.GetSkillBySkillId(skillId);
            curSkillItem.OnSkill();

            // Casting 440402 lengthens the cooldown of 440403 by 8, if the character has that
            // skill.
            if (skillId == 440402)
            {
                SkillItem pairSkill = m_char.GetSkillBySkillId(440403);
                if (curSkillItem != null && pairSkill != null)
                {
                    pairSkill.SetCDMore(8.0f);
                }
            }
        }

        // The warning is started even when the state change was refused.
        bWarning = false;
        BossWarningBegin();
    }

    public override void OnEnd()
    {
        if (curStat != enStat.STAT_NONE)
        {
            m_char.SetActionStatDelegates(curStat, "exit", null);
        }
        BossWarningEnd();
    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (bExitCurState)
            return retTaskStatus;
        if (bMoveToWayPoint)
        {
            Move2WayPoint();
        }
        if (bRotate)
        {
            Rotate2Target();
        }

        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }

    public bool WarningDelegate()
    {
        return true;
    }

    /// <summary>
    /// Arriving within minDis switches to the rotate phase; until then the character moves on the
    /// flat toward the waypoint at movSpd.
    /// </summary>
    private void Move2WayPoint()
    {
        float curDis = Vector3.Distance(m_transform.position, roadWayPoint);
        if(curDis < minDis)
        {
            bMoveToWayPoint = false;
            bRotate = true;
            return;
        }

        Vector3 dirVec = roadWayPoint - m_transform.position;
        dirVec.y = 0;
        dirVec = Vector3.Normalize(dirVec);
        m_char.Move(dirVec, movSpd);
    }

    /// <summary>
    /// Each call lerps by deltaTime * 8 of the remaining gap, so the turn slows as it nears the
    /// goal. Vector3.Angle is never negative, so the test reduces to angle &lt; minAngle, and
    /// meeting it enters the skill state.
    /// </summary>
    private void Rotate2Target()
    {
        Quaternion targetRotation = Quaternion.LookRotation(rotateTo);
        m_char.SetCurRotation(Quaternion.Lerp(m_char.GetCurRotation(), targetRotation, Time.deltaTime * 8));
        Vector3 forward = m_char.myTransform.forward;
        float angle = Vector3.Angle(forward, rotateTo);
        if(angle > -minAngle && angle < minAngle)
        {
            bRotate = false;
            EnterSkillState();
        }
    }

    /// <summary>
    /// Only bosses warn. Two template ids show no warning, and 440903 shows one without a timed
    /// end, leaving it to OnEnd. For range type 4 at guide module 0, step 8, the current guide
    /// event is also advanced.
    /// </summary>
    private void BossWarningBegin()
    {
        if (m_char.IsBoss())
        {
            bWarning = true;
            int mType = curSkill.data.range_type;


            if (curSkill.templateID == 440204 || curSkill.templateID == 440604) { }
            else
            {
                m_char.ShowWarning(mType, curSkill.templateID);
                if (curSkill.templateID != 440903)
                {
                    m_char.RegistWarningEnd(BossWarningEnd, curSkill.data.boss_warningtime);
                }
            }

            if (mType == 4 && MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 0 && MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep == 8)
            {
                GuideManager gm = (GuideManager)Object.FindObjectOfType(typeof(GuideManager));
                if (gm != null)
                {
                    GuiModuleBase skipGuide = gm.getCurEvent();
                    if (skipGuide != null)
                        skipGuide.next();
                }
            }
        }
    }

    /// <summary>
    /// Guarded by bWarning, so the timed callback and OnEnd can both call it while HideWarning runs
    /// at most once per warning.
    /// </summary>
    private void BossWarningEnd()
    {
        if (bWarning)
        {
            bWarning = false;
            m_char.HideWarning();
        }
    }
}
