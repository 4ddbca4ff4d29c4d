/*
 * Stun state with no behavior beyond the base: Enter always succeeds and any transition is
 * allowed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_VertigoAction : Stat_BaseAction
{
    public Stat_VertigoAction(Stat_StateManager statMgr) : base(statMgr) { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        base.Enter(param, clearDelegates);
        return true;
    }

    public override bool CanTransition(enStat stat)
    {
        bool canTransition = true;;
        return canTransition;
    }
}
