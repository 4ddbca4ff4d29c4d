/*
 * Behaviour-tree node that holds a character in the hit state. If the hit action state is not
 * current at start, it finishes at once with Success. Otherwise it stays Running and ends once no
 * enemies remain, checked every checkTick + 1 updates.
 */
using UnityEngine;

[BehaviorDesigner.Runtime.Tasks.TaskDescription("受到攻击后停止移动"), BehaviorDesigner.Runtime.Tasks.TaskCategory("AI")]
class StopByHitState : BaseState
{
    private bool bHit = false;
    private int tmpTick;
    public int checkTick = 30;


    public StopByHitState()
    {
    }

    public override void OnAwake()
    {

    }

    public override void OnStart()
    {
        if(!initData())
        {
            bExitCurState = true;
            return;
        }
        if(m_char.GetCurActionState() == enStat.STAT_ACTION_HIT)
        {
            bHit = false;
            tmpTick = 0;
        }
        else
        {
            bExitCurState = true;
            return;
        }
    }

    public override void OnEnd()
    {

    }

    public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
    {
        if (bExitCurState)
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        CheckAllEnemyDead();
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
    }

    private void CheckAllEnemyDead()
    {
        tmpTick++;
        if(tmpTick > checkTick)
        {
            tmpTick = 0;
            // Polled on a tick count rather than every frame; with checkTick at 30, the enemy
            // count is read on every 31st update.
            bool ad = (EnemyCtrl.instance.existingEnemyCount == 0);
            if(ad)
            {
                bExitCurState = true;
            }
        }
    }
}
