/*
 * Base class for the PVP behavior-tree actions. It finds the Character on the task's transform
 * through a static cache. It picks the opposing player from the character's unit type. On awake it
 * subscribes to the character's state events so that curStat follows the current state. A
 * collision on layer 14 raises a shared flag and calls a hook for subclasses. MoveToTarget and
 * GetDistance give subclasses a one-step approach and the distance to the target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

[TaskCategory("PVP")]
[TaskDescription("PVP行动基类")]
public class PVPBaseAction : BehaviorDesigner.Runtime.Tasks.Action
{

    /// <summary>
    /// Holds the last state reported through eventOnState. Subclasses compare it against their own
    /// action state.
    /// </summary>
    protected enStat curStat = enStat.STAT_NONE;

    /// <summary>
    /// Shared by every action task across all trees; entries whose transform is destroyed are
    /// dropped when a new one is added.
    /// </summary>
    private static Dictionary<SharedTransform, Character> dicChar = new Dictionary<SharedTransform, Character>();

     /// <summary>
     /// Behavior Designer shared variable that is assigned in the inspector. Tasks bound to the
     /// same variable see one collision flag, which is how PVPMoveToCenter reads the flag and
     /// clears it.
     /// </summary>
     [SerializeField]
    private SharedBool shareBoolCollisionSceneObj;

     /// <summary>
     /// Logs when the variable was not assigned in the inspector, then reads or writes its Value.
     /// </summary>
     protected bool isCollisionSceneObj
     {
         get {

             if ( shareBoolCollisionSceneObj == null)
             {
                 Debuger.Log("Error : Don't set value in inspector");
             }
             return shareBoolCollisionSceneObj.Value;
         }
         set {
             if (shareBoolCollisionSceneObj == null)
             {
                 Debuger.Log("Error : Don't set value in inspector");
             }
             shareBoolCollisionSceneObj.Value = value;
         }
     }

  /// <summary>
  /// On a miss, it purges entries whose transforms were destroyed and then caches the GetComponent
  /// result for the new key. On a hit, it returns the cached Character without calling
  /// GetComponent.
  /// </summary>
  protected static Character GetChar(SharedTransform t)
    {
        if (!dicChar.ContainsKey(t))
        {
            RemoveDeadChars();
            Character character = t.Value.GetComponent<Character>();
            dicChar.Add(t, character);
        }
        return dicChar[t];
    }

    private static void RemoveDeadChars()
    {
        // Keys are collected first and removed afterwards, because a Dictionary cannot be modified
        // while it is being enumerated.
        List<SharedTransform> dead = new List<SharedTransform>();
        foreach (KeyValuePair<SharedTransform, Character> pair in dicChar)
        {
            // Unity's overloaded == treats destroyed objects as null, so transforms that were
            // destroyed count as dead here.
            if (pair.Key.Value == null)
            {
                dead.Add(pair.Key);
            }
        }
        foreach (SharedTransform key in dead)
        {
            dicChar.Remove(key);
        }
    }

    /// <summary>
    /// Cached after the first lookup. The field is public, so it can also be assigned directly.
    /// </summary>
    public Character mCharacter = null;
   public Character character
    {
        get {
            if ( mCharacter == null)
            {
                mCharacter = GetChar(transform);
            }
            return mCharacter;
        }
    }

    public Character mTarget = null;
    public Character target
    {
        get {
            if (mTarget == null )
            {
                // My-player and attendant characters target the enemy player, and every other type
                // targets my player. Once this is non-null, the choice is not recomputed.
                if (character.m_unitType == enCharacterType.CHAR_TYPE_MYPLAYER || character.m_unitType == enCharacterType.CHAR_TYPE_ATTENDANT)
                {
                    mTarget = ObjectManager.enemyPlayer;
                }
                else
                {
                    mTarget = ObjectManager.myPlayer;
                }
            }
            return mTarget;
        }
    }

    public override void  OnAwake()
    {
        // Subscribes the virtual OnStateChange. Subclasses that override OnAwake call base to keep
        // curStat updated.
        character.eventOnState += OnStateChange;
    }


    protected void MoveToTarget()
    {
        // Attack collision is off during this single Move toward the target and is switched back
        // on afterwards.
        character.SetAtkCollision(false);
        Vector3 movedir = Vector3.Normalize(target.GetCurPos() - character.GetCurPos());
        // y is cleared after normalising, so the facing stays horizontal.
        movedir.y = 0;
        character.Move(movedir, character.GetMoveSpeed());
        character.SetCurDir(movedir);
        character.SetAtkCollision(true);
    }

    protected  float GetDistance()
    {
        return Vector3.Distance(character.GetCurPos(), target.GetCurPos());
    }

    protected virtual void OnStateChange(enStat tp, Dictionary<string, object> dict)
    {
        curStat = tp;
    }

    public override void OnCollisionEnter(Collision collision)
    {
        // Only layer 14 sets the shared flag and calls the OnCollisionSceneObj hook.
        if ( collision.gameObject.layer == 14)
        {
            isCollisionSceneObj = true;
            OnCollisionSceneObj();
        }
    }

    /// <summary>
    /// Empty hook; PVPDodgeSkill overrides it to reverse its run direction.
    /// </summary>
    protected virtual void OnCollisionSceneObj()
    { }

}
