/*
 * Condition whose result comes from KMTools.OddsByInt, given a value worked out on awake from
 * global parameter 850070.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("PVP")]
[TaskDescription("是否随机数 id 850070")]
public class IsRamdomOdds : PVPBaseConditional {

    private int odds = 1;

    public override void OnAwake()
    {
        // The parameter is floored and then subtracted from 100, so a parameter of 30.7 gives odds
        // of 70.
        odds = 100 - (Mathf.FloorToInt(StaticGlobal_parameter.Instance().GetParam(850070)));
    }

    public override TaskStatus OnUpdate()
    {

        if ( KMTools.OddsByInt(odds))
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure ;
        }
    }
}
