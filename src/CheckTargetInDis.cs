/*
 * Condition that succeeds when the character is closer than its attack distance to the heal target
 * position stored on the character. On success it copies that position into touchPos. The position
 * is read from aiAddHpTargetPos, which GetAddHpTargetPos writes.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 检测目标是否在距离内
/// </summary>
[TaskCategory("AI")]
[TaskDescription("检测目标是否在距离内")]
public class CheckTargetInDis : NormalBaseConditional
{
    public SharedVector3 targetPos;
    /// <summary>
    /// Makes sure the attack distance is fetched only on the first OnStart. Later starts keep the
    /// cached minDis.
    /// </summary>
    bool bInit = false;
    [SerializeField]
    private float minDis = 0.5f;
    public CheckTargetInDis()
    {

    }

    public CheckTargetInDis(string name)
    {

    }

    public override void OnAwake()
    {
        initData();
    }

    public override void OnStart()
    {
        if(!bInit)
        {
            bInit = true;
            minDis = m_char.GetAtkDis();
        }
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        Check();
        return retTaskStatus;
    }

    private void Check()
    {
        float dis = Vector3.Distance(m_char.GetCurPos(), m_char.aiAddHpTargetPos);
        // The comparison is strict, so the exact boundary fails: a distance of 2 with minDis 2
        // gives Failure.
        if (dis < minDis)
        {
            retTaskStatus = TaskStatus.Success;
            m_char.touchPos = m_char.aiAddHpTargetPos;
        }
        else
        {
            retTaskStatus = TaskStatus.Failure;
        }
    }
}
