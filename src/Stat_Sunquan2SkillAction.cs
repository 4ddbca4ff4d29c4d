/*
 * Each frame after the base update, the character is put back on the ground plane, keeping x and
 * z.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_Sunquan2SkillAction : Stat_Base
{

    public Stat_Sunquan2SkillAction(Stat_StateManager statMgr) : base(statMgr) { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        bool b = true;
        b = base.Enter(param, clearDelegates);
        return b;
    }

    public override bool UpdateDelegate()
    {
        base.UpdateDelegate();
        // Example: a position of (3, 1.2, 4) becomes (3, 0, 4).
        m_char.SetCurPos(Vector3.right * m_char.GetCurPos().x + Vector3.forward * m_char.GetCurPos().z);


        return true;
    }
}
