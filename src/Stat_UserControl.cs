/*
 * A control state for user input. Entry calls StartAI and then EndAI(false) on the character
 * before base entry, and caches the character as a MyPlayer (null for other types). The update and
 * exit hooks do nothing, and every transition is allowed.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stat_UserControl : Stat_BaseControl
{
    private MyPlayer m_player;
    public Stat_UserControl(Stat_StateManager statMgr)
        :base(statMgr)
    { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        m_char.StartAI();
        m_char.EndAI(false);
        m_player = m_char as MyPlayer;
        base.Enter(param,clearDelegates);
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
