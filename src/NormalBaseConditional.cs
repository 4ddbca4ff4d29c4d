/*
 * Base for AI condition tasks. It holds the owning Character, its Transform and a result that
 * subclasses set and return. initData fills the references lazily from the same GameObject, resets
 * the result to Success and always returns true.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// AI条件基类
/// </summary>
[TaskCategory("AI")]
[TaskDescription("AI条件基类")]
public class NormalBaseConditional : Conditional
{
    protected Character m_char;
    protected Transform m_transform;

    protected TaskStatus retTaskStatus = TaskStatus.Success;
    public NormalBaseConditional()
    {
    }

    public NormalBaseConditional(string name)
    {

    }

    protected bool initData()
    {
        if(m_char == null)
        {
            m_char = GetComponent<Character>();
        }
        if (m_transform == null)
        {
            m_transform = this.transform;
        }

        retTaskStatus = TaskStatus.Success;
        return true;
    }
}
