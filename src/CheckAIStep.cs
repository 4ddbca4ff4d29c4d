/*
 * Behavior-tree condition that compares the character's next AI step with checkedStep. It looks up
 * the step data once from AIStepManager using the character's step ID and caches it. When the next
 * step's key matches, it advances the character's step index and succeeds. Step data that cannot
 * be found counts as success, while a missing character or a negative ID counts as failure.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using LitJson;

[TaskDescription("判断当前AI执行到第几阶段, 0:无AIStepType.NON, 1:释放技能AIStepType.SKILL, 2:索敌AIStepType.SEARCH, 3:逃跑AIStepType.RUN_AWAY, 4:移动AIStepType.MOVE, 5:休息AIStepType.IDLE, 6:转身AIStepType.TURN_AROUND, 7:普通攻击")]
[TaskCategory("AI")]
public class CheckAIStep : Conditional
{
    public int checkedStep;

    private Character m_unit;
    private int aiID;
    private AIStepStruct m_data;
    private bool m_bSuc;

    public CheckAIStep()
    {

    }

    public override void OnAwake()
    {
        if (m_unit == null)
        {
            m_unit = gameObject.GetComponent<Character>();
        }
    }


    public override void OnStart()
    {
        m_bSuc = false;
        if (m_unit != null)
        {
            // Data is loaded only on the first start that finds a valid ID; after that the cached
            // m_data is reused for every later start.
            if (m_data == null)
            {
                aiID = m_unit.GetAIStepID();
                // A negative ID returns with m_bSuc still false, so the task fails, and the lookup
                // is attempted again on the next start.
                if (aiID < 0)
                    return;

                AIStepManager aiManager = MonoInstancePool.getInstance<AIStepManager>(true, null);
                m_data = aiManager.GetDataByID(aiID);
            }
            if (m_data != null)
            {
                int nextStepFlag = 0;
                AIStepItem item = m_data.GetNextStep(m_unit.m_aiStepIndex, out nextStepFlag);

                // Example: with checkedStep 1, a next item whose key is 1 moves m_aiStepIndex to
                // nextStepFlag and succeeds. A key of 4 leaves the index unchanged and fails, so a
                // sibling condition can test for 4.
                if (item.key== checkedStep)
                {
                    m_unit.m_aiStepIndex = nextStepFlag;
                    m_bSuc = true;
                }
            }
            else
            {
                // A valid ID with no step data lets every step check pass.
                m_bSuc = true;
            }
        }
    }

    public override void OnEnd()
    {
    }

    /// <summary>
    /// The result is fixed in OnStart, so this task never returns Running.
    /// </summary>
    public override TaskStatus OnUpdate()
    {
        if (m_bSuc)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
