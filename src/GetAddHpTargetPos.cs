/*
 * Picks a point for a healer to head to and stores it in the character's aiAddHpTargetPos for the
 * movement and distance tasks. GetMidPos first takes the hurt-weighted centre of all injured
 * enemies. It then recomputes the centre from only those injured enemies within twice areaRadius
 * of that first centre, so a lone distant enemy pulls the point away from a cluster less. The task
 * reports Success on every tick.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

/// <summary>
/// 查找加血目标点
/// </summary>
[TaskCategory("AI")]
[TaskDescription("查找加血目标点")]
public class GetAddHpTargetPos : BaseState
{
    public SharedFloat areaRadius;
    public SharedVector3 targetPos;
    [SerializeField]
    private Vector3 midPos = Vector3.zero;
    public GetAddHpTargetPos()
    {

    }

    public GetAddHpTargetPos(string name) : base(name)
    {

    }

    public override void OnAwake()
    {
        initData();
    }

    public override void OnStart()
    {
    }

    public override void OnEnd()
    {
    }

	public override TaskStatus OnUpdate()
	{
        Vector3 pos = GetMidPos();
        m_char.aiAddHpTargetPos = pos;
        SharedVector3 pos2 = pos;

        return retTaskStatus;
	}

    /// <summary>
    /// Weights each injured enemy's position by its missing health fraction (1 minus hp percent)
    /// and divides by the summed weights. Example: enemies at x=0 with 80% hp and x=10 with 20% hp
    /// give weights 0.2 and 0.8, so x = (0 + 8) / 1.0 = 8. Returns Vector3.zero when no enemy is
    /// injured or all weights are zero.
    /// </summary>
    private Vector3 GetAllInjuredEnemiesMidPos()
    {
        Vector3 retMidPos = Vector3.zero;
        List<Enemy> enemies = EnemyCtrl.instance.GetExistingEnemies();
        int enemyCnt = enemies.Count;
        if (enemyCnt > 0)
        {
            float totalHurt = 0f;
            for (int i = 0; i < enemyCnt; ++i)
            {
                Enemy enemy = enemies[i];
                if (enemy.IsInjured())
                {
                    float curHurt = 1 - enemy.GetHpPercent();
                    retMidPos += enemy.GetCurPos() * curHurt;
                    totalHurt += curHurt;
                }
            }
            if (totalHurt > 0)
            {
                retMidPos /= totalHurt;
            }
        }
        return retMidPos;
    }

    private Vector3 GetMidPos()
    {
        midPos = Vector3.zero;
        List<Enemy> enemies = EnemyCtrl.instance.GetExistingEnemies();
        int enemyCnt = enemies.Count;
        Vector3 injuredMidPos = GetAllInjuredEnemiesMidPos();
        // The second pass uses a radius of double areaRadius, measured from the first-pass centre.
        float injuredRadius = areaRadius.Value * 2;
        float totalHurt = 0f;

        for (int i = 0; i < enemyCnt; ++i)
        {
            Enemy enemy = enemies[i];
            if (enemy.IsInjured())
            {
                Vector3 enemyPos = enemy.GetCurPos();
                float dis = Vector3.Distance(injuredMidPos, enemyPos);
                if (dis < injuredRadius)
                {
                    float curHurt = 1 - enemy.GetHpPercent();
                    totalHurt += curHurt;
                    midPos += enemyPos * curHurt;
                }
            }
        }
        if (totalHurt > 0)
        {
            midPos /= totalHurt;
        }
        else
        {
            // Falls back to the first-pass centre when no injured enemy lies inside the radius.
            // That centre is itself the origin when nobody is injured.
            midPos = injuredMidPos;
        }
        retTaskStatus = TaskStatus.Success;
        return midPos;
    }
}
