/*
 * A control state with no behaviour of its own. Entry defers to the base, update and exit do
 * nothing, and any transition is accepted. Entering it just records that cutscene control is
 * active.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stat_CutscenesControl : Stat_BaseControl
{
    public Stat_CutscenesControl(Stat_StateManager statMgr)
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
