/*
 * A control state that hands the character to AI. Entering clears m_handMovement before base entry
 * and then starts the AI. Exiting ends it. Any transition is allowed, and the update hook does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;
public class Stat_AIControl : Stat_BaseControl
{
    private bool m_isPlayer;
    private MyPlayer m_player;
    public Stat_AIControl(Stat_StateManager statMgr)
        :base(statMgr)
    { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        m_char.m_handMovement = false;
        base.Enter(param, clearDelegates);

        m_char.StartAI();
        if (m_char is MyPlayer)
        {
            // The cast is kept only when the character is a MyPlayer; otherwise these fields keep
            // their earlier values.
            m_player = m_char as MyPlayer;
            m_isPlayer = true;
        }
        return true;
    }

    public override bool UpdateDelegate()
    {
        return true;
    }

    public override bool ExitDelegate()
    {
        m_char.EndAI();
        return true;
    }
    public override bool CanTransition(enStat stat)
    {
        return true;
    }
}
