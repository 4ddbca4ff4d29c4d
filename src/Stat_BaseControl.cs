/*
 * The base of every control state. Entry defers to Stat_Base but always reports success, whatever
 * the base returns. The update and exit hooks do nothing, and every transition is allowed, so
 * subclasses override only what they change.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stat_BaseControl : Stat_Base
{
    public Stat_BaseControl(Stat_StateManager statMgr)
        :base(statMgr)
    { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        base.Enter(param, clearDelegates);
        return true;
    }

    public override bool UpdateDelegate()
    {
        return true;
    }

    public override bool ExitDelegate()
    {
        return true;
    }
    public override bool CanTransition(enStat stat)
    {
        return true;
    }
}
