/*
 * Base component for actor AI: it holds the actor type, the controlled Character, a state table
 * keyed by name, and an enable flag that the subclasses check every frame.
 */
using System.Collections.Generic;
using UnityEngine;

class AIBase : MonoBehaviour
{
    public enum AI_ACTOR_TYPE
    {
        MONSTER_MELEE = 0,
        MONSTER_RANGED = 1,
        MONSTER_BOSS = 2,
        PLAYER = 3,
		GENERAL= 4,
		
        /// <summary>
        /// COUNT equals the number of real actor types listed above it.
        /// </summary>
        COUNT = 5,
    };

    protected AI_ACTOR_TYPE m_actorType;
    protected Character m_cha;
    private Dictionary<string, BaseState> m_stateDic = new Dictionary<string, BaseState>();
    public bool bEnable = true;

    public AIBase ()
    {

    }
    public AIBase(Character cha)
    {
        m_cha = cha;
    }

    public void Reset()
    {
        // Reset empties only the state table and leaves the actor type, character and enable flag
        // as they were.
        m_stateDic.Clear();
    }
}
