/*
 * Condition that succeeds when at least one existing enemy reports being injured. The scan runs
 * once in OnStart and stores its answer in retTaskStatus. OnUpdate repeats that answer, so changes
 * during a run are not seen until the task starts again.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 是否有受伤的敌人
/// </summary>
[TaskCategory("AI")]
[TaskDescription("是否有受伤的敌人")]
public class HasInjuredEnemy : NormalBaseConditional
{
    public HasInjuredEnemy()
    {

    }

    public HasInjuredEnemy(string name)
    {

    }

    public override void OnAwake()
    {
        initData();
    }

    public override void OnStart()
    {
        // Starts at Failure, so an empty enemy list or a list with no injured enemy fails. The
        // loop stops at the first injured enemy.
        retTaskStatus = TaskStatus.Failure;
        List<Enemy> enemies = EnemyCtrl.instance.GetExistingEnemies();
        int enemyCnt = enemies.Count;
        if (enemyCnt > 0)
        {
            for (int i = 0; i < enemyCnt; ++i)
            {
                Enemy enemy = enemies[i];
                if (enemy.IsInjured())
                {
                    retTaskStatus = TaskStatus.Success;
                    return;
                }
            }
        }
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        return retTaskStatus;
    }
}
