/*
 * Behaviour-tree node that targets Game.myPlayer. While a player exists, each update commits it as
 * the target, records the touch point and faces it for Success; with no player it returns Failure
 * without idling.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;


[TaskDescription("目标唯一"), TaskCategory("AI")]
public class TargetOnly : BaseState
{
    public string targetTag = "Player";

    private Character target;

    public TargetOnly(string name) : base(name)
    {
    }

    public TargetOnly()
    {
    }

    public override void OnAwake()
    {
    }

    public override void OnStart()
    {
        initData();

        target = Game.myPlayer;
    }

    public override void OnEnd()
    {

    }

    public override TaskStatus OnUpdate()
    {
        if (target != null)
        {
            m_char.ChangeTarget(target, false);
            m_char.SetTargetTouchPos();
            setDir(1);

            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
