/*
 * Base class for PVP condition tasks. It finds the Character on the task's transform through a
 * static cache keyed by the Transform itself. It works out the opposing player again on every
 * access, from the character's unit type.
 */
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("PVP")]
[TaskDescription("PVP 基判断行为类")]
public class PVPBaseConditional : Conditional {

    /// <summary>
    /// Shared by all conditional tasks. Entries are added on the first lookup of each transform and
    /// are not removed.
    /// </summary>
    private static Dictionary<Transform, Character> dicChar = new Dictionary<Transform, Character>();

    protected static Character GetChar(SharedTransform t)
    {
        if (!dicChar.ContainsKey(t.Value))
        {
            Character character = t.Value.GetComponent<Character>();
            dicChar.Add(t.Value, character);
        }
        return dicChar[t.Value];
    }

    public Character character
    {
        get {
            return GetChar(transform);
        }
    }

    /// <summary>
    /// Recomputed on every read, whereas PVPBaseAction caches the target after the first read.
    /// </summary>
    public Character target
    {
        get {
            if ( character.m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER || character.m_unitType == enCharacterType.CHAR_TYPE_ATTENDANT )
            {
                return ObjectManager.enemyPlayer;
            }
            return ObjectManager.myPlayer;
        }
    }

    public override void OnAwake()
    {
    }
}
