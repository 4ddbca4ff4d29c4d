/*
 * Idle behaviour for the newer AI. After initData and the probability check pass, it enters the
 * idle action state, plays the idle animation and turns the character toward its direction until a
 * wait time elapses. The wait comes from the character's AI step table when the current step has
 * key 1, and is rounded up to a whole number of idle animation loops. OnUpdate reports Running
 * until a callback sets bExitCurState. OnEnd clears both callbacks.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 新AI发呆状态
/// </summary>
[TaskCategory("AI")]
[TaskDescription("新AI发呆状态")]
class NewIdleState : BaseState
{
    private int aiID;
    /// <summary>
    /// Step data is looked up from the character's AI step ID on first use and cached after that.
    /// </summary>
    private AIStepStruct m_data = null;

    public NewIdleState()
    {

    }

    public NewIdleState(string name) : base(name)
    {

    }
 
    public override void OnAwake()
    {
       
    }

    public override void OnStart()
    {
        if (!initData())
        {
            return;
        }
        // When the probability check fails, the idle state is not entered and no callbacks are
        // registered.
        if (!CheckProbability())
        {
            return;
        }
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_IDLE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_IDLE, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_IDLE, null, false, false);
        if (bExitCurState)
        {
            retTaskStatus = TaskStatus.Failure;
            return;
        }
        PlayAnimation("idle");
        UpdateAIStep();
    }

    private void UpdateAIStep()
    {
        if (m_data == null)
        {
            aiID = m_char.GetAIStepID();
            AIStepManager mAIStepManager = AIStepManager.instance;
            m_data = mAIStepManager.GetDataByID(aiID);
        }
        if (m_data != null)
        {
            AIStepItem m_item = m_data.GetStep(m_char.m_aiStepIndex);
            if (m_item != null)
            {
                // Only key 1 supplies a wait time. Any other key keeps the current waitTime.
                if (m_item.key == 1)
                {
                    waitTime = m_item.value1;
                }
            }
        }
        float aniTime = m_char.GetAnimationTime(m_animName);
        // Example: waitTime 2.5 with a 1.0 second animation gives cnt 3 and waitTime 3.0, so
        // idling ends on a loop boundary.
        int cnt = (int)Mathf.Ceil(waitTime / aniTime);
        waitTime = cnt * aniTime;
    }

    public override void OnEnd()
    {
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_IDLE, "update", null);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_IDLE, "exit", null);
    }

    public override TaskStatus OnUpdate()
    {
        if (bExitCurState)
        {
            return retTaskStatus;
        }
        return TaskStatus.Running;
    }

    public bool UpdateDelegate()
    {
        tempTime += Time.deltaTime;
        // tempTime goes back to zero when the wait ends, so the next run counts from the start.
        if (tempTime >= waitTime)
        {
            tempTime = 0;
            bExitCurState = true;
        }
        setDir(1);

        // Lerping with a factor of deltaTime times 8 eases the rotation toward the facing each
        // frame instead of snapping to it.
        Quaternion goalQuat = Quaternion.LookRotation(m_char.GetCurDir());
        m_char.SetCurRotation(Quaternion.Lerp(m_char.GetCurRotation(), goalQuat, Time.deltaTime * 8f));
        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }
}
