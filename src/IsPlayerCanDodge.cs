/*
 * Randomly decides whether this character should dodge an incoming attack. It can succeed only
 * when the character is alive, not already dodging, and has a target whose own target is this
 * character. That target must also be attacking, or in a special action between SP_BEGIN and
 * SP_END, with CheckSp true. When all of this holds, a roll against dodge_chance decides.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskDescription("玩家是否需要闪避")]
public class IsPlayerCanDodge : Conditional
{
    Character m_basePlayer;

    public int dodge_chance = 25;

    public int roll_chance = 25;

    public int total_chance = 100;

    public IsPlayerCanDodge()
    {
    }

    public override void OnAwake()
    {
    }

    public override void OnStart()
    {
        Character tg = gameObject.GetComponent<Character>();
        if (tg)
        {
            m_basePlayer = tg;
        }
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        if(m_basePlayer == null)
        {
            return TaskStatus.Failure;
        }

        if(m_basePlayer.GetCurActionState() == enStat.STAT_ACTION_DODGE)
        {
            return TaskStatus.Failure;
        }

        if(m_basePlayer.IsDead())
        {
            return TaskStatus.Failure;
        }

        if(m_basePlayer.target == null)
        {
            return TaskStatus.Failure;
        }

        Player tg = (Player)m_basePlayer.target;
        if(tg == null)
        {
            return TaskStatus.Failure;
        }

        enStat state = tg.GetCurActionState();
        if(tg.target != m_basePlayer)
        {
            return TaskStatus.Failure;
        }

        if (state == enStat.STAT_ACTION_ATK || (state > enStat.STAT_ACTION_SP_BEGIN && state < enStat.STAT_ACTION_SP_END))
        {
            bool bSp = tg.CheckSp();
            if (bSp == false)
            {
                return TaskStatus.Failure;
            }

            // With int arguments the roll is 1 to 99, so the default dodge_chance of 25 succeeds
            // on 24 of the 99 values.
            int iRndNum = Random.Range(1, 100);
            
            if (iRndNum < dodge_chance)
            {
                return TaskStatus.Success;
            }
        }
        return TaskStatus.Failure;
    }
}
