/*
 * Knock-up reaction. Enter picks a launch speed by parameter key: "down_higher" gives 3 with a
 * random yaw, and "higher_hit" gives 0.6. Both play "behitdown"; with neither key Enter returns
 * false. Each frame raises the character and lowers the speed, so it rises and then falls. Once y
 * drops below 0, it is clamped to 0, marked finished and sent to idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_XuLiHitAction : Stat_BaseAction
{
    float f_risefactor = 0f;
    bool m_isFinished = false;
    public Stat_XuLiHitAction(Stat_StateManager statMgr) : base(statMgr) { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        base.Enter(param, clearDelegates);
        // Cleared on each entry so CanTransition blocks other states again until landing.
        m_isFinished = false;
        if (param.ContainsKey("down_higher"))
        {
            m_curAniLength = m_char.PlayAnimationByName("behitdown", false);
            m_char.transform.Rotate(0,Random.Range(0,360),0);
            f_risefactor = 3f;
        }
        else if(param.ContainsKey("higher_hit"))
        {
            m_curAniLength = m_char.PlayAnimationByName("behitdown", false);
            f_risefactor = 0.6f;
        }
        else
        {
            return false;
        }
        return true;
    }

    public override bool UpdateDelegate()
    {
        m_char.transform.position += Vector3.up * f_risefactor * Time.deltaTime;
        // The speed drops by 5 per second. From 3, the peak comes at 0.6 s, about 0.9 units up,
        // with landing near 1.2 s. From 0.6, the peak is only about 0.036 units.
        f_risefactor -= Time.deltaTime * 5;
        if (m_char.transform.position.y < 0)
        {
            m_char.transform.position = new Vector3(m_char.transform.position.x, 0, m_char.transform.position.z);
            m_isFinished = true;
            f_risefactor = 0;
            SetCurActionState(enStat.STAT_ACTION_IDLE, null, false);
        }
        return true;
    }

    public override bool CanTransition(enStat stat)
    {
        bool canTransition = false;
        // Death or a new knock-up can interrupt at any time. Other states are accepted only after
        // landing.
        if (stat == enStat.STAT_ACTION_DEAD || stat == enStat.STAT_ACTION_XULI_HIT)
        {
            canTransition = true;
        }
        if(m_isFinished)
            canTransition = true;
        return canTransition;
    }
}
