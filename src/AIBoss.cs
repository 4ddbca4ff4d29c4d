/*
 * Boss AI component. Each frame, unless it is disabled, it reads the character's current action
 * state and hands it to the matching update method for that state. Adding a state means adding
 * both a switch case and a handler.
 */
using UnityEngine;

class AIBoss : AIBase
{    
    public AIBoss()
        : base()
    {

    }

    public AIBoss(Character cha)
        : base()
    {
        // Tags this AI as the boss actor type. The sibling monster classes set the melee and
        // ranged types.
        this.m_actorType = AI_ACTOR_TYPE.MONSTER_BOSS;
    }

    private void Start()
    {
       
    }
    private void Update()
    {
        if (bEnable == false)
            return;
        // The state is read fresh every frame, so a change made elsewhere in the character takes
        // effect on the next Update.
        enStat curStat = m_cha.GetCurActionState(); ;
        switch (curStat)
        {
            case enStat.STAT_ACTION_IDLE:
                UpdateIdle();
                break;
            case enStat.STAT_ACTION_ATK:
                UpdateAtk();
                break;
            case enStat.STAT_ACTION_SKILL:
                UpdateSkill();
                break;
            case enStat.STAT_ACTION_MOVE:
                UpdateMove();
                break;
            case enStat.STAT_ACTION_BORN:
                UpdateBorn();
                break;
            // A state outside the five handled ones is logged as an error on every frame it
            // persists, rather than being ignored.
            default:
                Debuger.LogError("stat is not have stat=" + curStat);
                break;
        }

    }
    private void UpdateIdle()
    {        
    }
    private void UpdateAtk()
    {
       
    } 
    private void UpdateSkill()
    {

    }
    private void UpdateMove()
    {
        
    }
    private void UpdateBorn()
    {        
    }
}
