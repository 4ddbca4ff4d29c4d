/*
 * Skill state that adds a forward push. After the base skill Enter, a timer at config m_Aniparam1
 * seconds calls Thrust_CB. Thrust_CB sets rigidbody mass 6 and drag 15, adds a force of
 * m_Aniparam2 along the facing, and removes its own timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_SpurtSkillAction : Stat_SkillAction
{
    private Timer m_time;

    public Stat_SpurtSkillAction(Stat_StateManager statMgr) : base(statMgr) { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        bool b = false;
        b = base.Enter( param , clearDelegates );
        m_time = m_statMgr.AddTimer(m_curSkillConfig.m_Aniparam1, Thrust_CB);
        return b;
 
    }

    bool Thrust_CB(params object[] param)
    {
        m_char.rigidbody.mass = 6f;
        m_char.rigidbody.drag = 15f;
        m_char.rigidbody.AddForce(m_char.transform.forward * m_curSkillConfig.m_Aniparam2);

        m_statMgr.RemoveTimer(m_time);
        return true ;
    }
}
