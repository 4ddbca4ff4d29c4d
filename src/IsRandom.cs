/*
 * Succeeds at random: a roll of 0 to 99 must exceed defaultValue, so the default of 50 gives
 * Success on 49 of 100 rolls.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("AI")]
[TaskDescription("移动状态")]
public class IsRandom : Conditional
{
    public int defaultValue = 50;

    public IsRandom()
    {
    }

    public override TaskStatus OnUpdate()
    {
        int value = Random.Range(0, 100);

        if(value > defaultValue)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}
