/*
 * Gives a bomber a target when the task starts. If the character has no target, it targets the
 * local player through ChangeTarget, and an existing target is kept. The task then succeeds on
 * every tick.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 搜索自爆兵目标
/// </summary>
[TaskCategory("AI")]
[TaskDescription("搜索自爆兵目标")]
public class GetBomberTarget : BaseState
{
    public GetBomberTarget()
    {

    }

    public GetBomberTarget(string name) : base(name)
    {

    }

    public override void OnAwake()
    {
        initData();
    }

    public override void OnStart()
    {
        if (m_char.target == null)
        {
            m_char.ChangeTarget(Game.myPlayer, false);
        }
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        return TaskStatus.Success;
    }
}
