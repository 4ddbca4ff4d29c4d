/*
 * Readies a bomber enemy when the task starts: it hides the health bar, shows the bomber warning,
 * makes the enemy invincible and turns off its collider. On every tick after that it reports
 * Success.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 搜索自爆兵目标
/// </summary>
[TaskCategory("AI")]
[TaskDescription("搜索自爆兵目标")]
public class BomberPrepare : BaseState
{
    public BomberPrepare()
    {
        
    }

    public BomberPrepare(string name) : base(name)
    {

    }

    public override void OnAwake()
    {
        initData();
    }

    public override void OnStart()
    {
        // The cast gives null for any character that is not an Enemy, and then OnStart changes
        // nothing.
        Enemy enemyOwner = m_char as Enemy;
        if (enemyOwner != null)
        {
            enemyOwner.HideHpBar();
            enemyOwner.ShowBomberWarning();
            enemyOwner.invincible = true;
            enemyOwner.SetColliderEnabled(false);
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
