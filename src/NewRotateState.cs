/*
 * Turns the character in place about the vertical axis by a random angle while in the idle state.
 * MakeRandomRotate picks an angle from angleMin to angleMax, negates it at random and sets the
 * wait time to the angle divided by anglePerS. Each frame the update callback advances a lerp
 * factor, so the turn completes as that time runs out, and then the task ends.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 旋转状态
/// </summary>
[TaskDescription("旋转状态")]
[TaskCategory("AI")]
class NewRotateState : BaseState
{
    public int angleMax;
    public int angleMin = 360;
    public int anglePerS = 60;
    private float toDegree = 0;
    private Quaternion newRotation;
    private float mFactor = 0f;
    float amountPerDelta = 1f;

    public NewRotateState()
    {

    }

    public NewRotateState(string name) : base(name)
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
        MakeRandomRotate();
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
        mFactor += amountPerDelta * Time.deltaTime;
        // Each frame lerps from the current rotation, so the turn speeds up toward the goal.
        // mFactor reaches 1 at waitTime, which lands exactly on newRotation.
        m_char.SetCurRotation(Quaternion.Lerp(m_transform.rotation, newRotation, mFactor));
        tempTime += Time.deltaTime;
        if (tempTime > waitTime)
        {
            tempTime = 0;
            bExitCurState = true;
            return true;
        }
        return true;
    }

    public bool ExitDelegate()
    {
        bExitCurState = true;
        return true;
    }

    private void MakeRandomRotate()
    {
        // The int overload of Random.Range never returns its upper bound.
        toDegree = UnityEngine.Random.Range(angleMin, angleMax);
        float rnd = UnityEngine.Random.Range(-1f, 1f);
        if (rnd < 0)
        {
            toDegree = -toDegree;
        }
        // Multiplying on the left applies the yaw about the world vertical axis on top of the
        // current facing.
        newRotation = Quaternion.Euler(0, toDegree, 0) * m_transform.rotation;
        // Example: 90 degrees at 60 per second gives a waitTime of 1.5 and an amountPerDelta of
        // about 0.667, so mFactor reaches 1 after 1.5 seconds.
        waitTime = Mathf.Abs(toDegree / anglePerS);
        amountPerDelta = 1f / waitTime;
        mFactor = 0f;
    }


}
