/*
 * Condition that reads LevelData.IsPVPMode once per run in OnStart and returns that cached result
 * from every OnUpdate.
 */
using BehaviorDesigner.Runtime.Tasks;

[TaskDescription("判断是否为PVP战斗")]
[TaskCategory("PVP")]
public class IsPVP : Conditional
{
    /// <summary>
    /// If the mode changes during a run, the result does not change until the task starts again.
    /// </summary>
    TaskStatus retTaskStatus = TaskStatus.Success;
    public override void OnStart()
    {
        if ( LevelData.IsPVPMode)
        {
            retTaskStatus = TaskStatus.Success;
        }
        else
        {
            retTaskStatus = TaskStatus.Failure;
        }
    }
    public override TaskStatus OnUpdate()
    {
        return retTaskStatus;
    }
    public override void OnEnd()
    { }
}
