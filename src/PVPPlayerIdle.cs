/*
 * Keeps a character idle while it or its target is dead. At start, either death sets isDead. A
 * dead target also makes OnStart disable the player's attack collider and force the idle state.
 * While isDead holds, OnUpdate puts the character back into idle whenever its state changes. It
 * returns Running until both are alive, then fails; if neither was dead at start, it fails at
 * once.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskDescription("PVP  敌方或者对方死亡的时候做出的动作处理")]
[TaskCategory("PVP")]
public class PVPPlayerIdle : PVPBaseAction {

    bool isDead = false;
    
    public override void OnStart()
    {
        // When the character itself is dead, idle is not forced here; the first OnUpdate does
        // that.
        if ( character.IsDead())
        {
            isDead = true ;
        }
        else if ( target.IsDead())
        {
            isDead = true;
            if (character is Player)
            {
                (character as Player).SetAtkColliderEnable(false);
            }
            character.SetCurActionState(enStat.STAT_ACTION_IDLE, null, false, false);
        }
    }

    public override TaskStatus OnUpdate()
    {
        if (isDead)
        {
            if ( character.GetCurActionState() != enStat.STAT_ACTION_IDLE)
            {
                if (character is Player)
                {
                    (character as Player).SetAtkColliderEnable(false);
                }
                character.SetCurActionState(enStat.STAT_ACTION_IDLE, null, false, false);
            }

            if ( character.IsDead() == false && target.IsDead() == false)
            {
                // Reset here because OnStart only ever sets isDead to true.
                isDead = false;
                return TaskStatus.Failure ;
            }
            else
            {
                return TaskStatus.Running;
            }
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
