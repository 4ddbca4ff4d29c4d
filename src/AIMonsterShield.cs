/*
 * Shield monster AI component. Each frame it checks bEnable, reads the character's current action
 * state and calls the handler for that state. Unknown states are logged as errors, in the same way
 * as the other monster AIs.
 */
using UnityEngine;

class AIMonsterShield : AIBase
{    
    public AIMonsterShield()
        : base()
    {

    }

    public AIMonsterShield(Character cha)
        : base()
    {
        // Reports this AI as MONSTER_MELEE, the same actor type that AIMonsterMelee uses, so
        // anything that checks the type cannot tell the two apart.
        this.m_actorType = AI_ACTOR_TYPE.MONSTER_MELEE;
    }

    private void Start()
    {
      
    }

    void Update()
    {
        if (this.bEnable == false)
            return;
        // m_cha must hold a character before the first enabled frame, since it is dereferenced
        // directly here.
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
            // Unhandled states produce one logged error per frame.
            default:
                Debuger.LogError("stat is not have stat=" + curStat);
                break;
        }

    }
    void UpdateIdle()
    {
    }
    void UpdateAtk()
    {

    }
    void UpdateSkill()
    {


    }
    void UpdateMove()
    {

    }
    void UpdateBorn()
    {
    }
}
