/*
 * Random wander: after the probability check it enters the move state, plays the walk animation
 * and walks in one random flat direction at walk speed. The walk ends when tempTime passes
 * waitTime or the distance moved passes mov_dis, whichever comes first, and the task reports
 * Running until then. Leaving the move state also ends it. OnEnd removes the callbacks.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 随机移动
/// </summary>
[TaskDescription("随机移动")]
[TaskCategory("AI")]
class NewRandomWalkState : BaseState
{
    private float tmpMovDis = 0f;
    private float mov_spd = 0.5f;
    public float mov_dis = 100f;
    private Vector3 randomDir = Vector3.zero;

    public NewRandomWalkState()
    {

    }

    public NewRandomWalkState(string name) : base(name)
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

        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", UpdateDelegate);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", ExitDelegate);
        bExitCurState = !m_char.SetCurActionState(enStat.STAT_ACTION_MOVE, null, false, false);
        if (bExitCurState)
        {
            retTaskStatus = TaskStatus.Failure;
            return;
        }

        PlayAnimation("walk");

        // Each start replaces the 0.5 default with the character's walk speed and resets the
        // distance counter, so every walk measures from zero.
        mov_spd = m_char.GetWalkSpeed();
        tmpMovDis = 0f;
        MakeRandomDir();
    }

    public override void OnEnd()
    {
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "update", null);
        m_char.SetActionStatDelegates(enStat.STAT_ACTION_MOVE, "exit", null);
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
        if (tempTime > waitTime)
        {
            tempTime = 0f;
            bExitCurState = true;
            return true;
        }
        
        // Move returns the distance covered this frame, and summing it gives the total walked.
        // Example: at 0.05 per frame the default mov_dis of 100 is passed after a little over 2000
        // frames.
        float movDis = m_char.Move(randomDir, mov_spd);
        tmpMovDis += movDis;
        if (tmpMovDis > mov_dis)
        {
            tmpMovDis = 0f;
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

    private void MakeRandomDir()
    {
        // x and z are each uniform in [-1, 1], a square, so directions lean toward the diagonals
        // rather than spreading evenly by angle. Normalising gives a unit vector.
        float x = UnityEngine.Random.Range(-1f, 1f);
        float z = UnityEngine.Random.Range(-1f, 1f);

        Vector3 newDir = Vector3.zero;
        newDir.Set(x, 0, z);
        randomDir = Vector3.Normalize(newDir);
    }
}
