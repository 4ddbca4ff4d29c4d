/*
 * Plays the "sprint" clip on a Player, starts sprinting along the "dir" parameter and calls
 * OnSp(-10). A timer at the clip length then switches to move. Exit turns attack collision back on
 * and resets the rigidbody.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stat_SprintAction : Stat_BaseAction
{
    public Stat_SprintAction(Stat_StateManager statMgr) : base(statMgr) { }

    public override bool Enter(Dictionary<string, object> param, bool clearDelegates = false)
    {
        base.Enter(param, clearDelegates);

        // Returns before any sprint setup if the clip is missing.
        m_curAniLength = m_char.PlayAnimationByName("sprint");
        if (m_curAniLength == -1)
        {
            return false;
        }

        Player player = m_char as Player;
        Vector3 dir = (Vector3)param["dir"];
        player.SetSprinting(dir);
        player.OnSp(-10);
        m_statMgr.AddTimer(m_curAniLength, AnimationEnd_CB);
        return true;
    }

    public override bool Exit()
    {
        m_char.SetAtkCollision(true);
        (m_char as Player).ResetRigidBody();
        return base.Exit();
    }

    public override bool CanTransition(enStat stat)
    {
        // In guide module 0 every transition is allowed. Otherwise only a second sprint during a
        // sprint is refused.
        if (MonoInstancePool.getInstance<GuideLocalData>(true).curGuideModule == 0)
            return true;
        if (stat == enStat.STAT_ACTION_DEAD)
        {
            return true;
        }
        if (stat == enStat.STAT_ACTION_SPRINT && m_statMgr.GetCurActionState() == enStat.STAT_ACTION_SPRINT)
        {
            return false;
        }

        return true;
    }

    protected virtual bool AnimationEnd_CB(params object[] param)
    {
        bool b = SetCurActionState(enStat.STAT_ACTION_MOVE, null, false);
        return b;
    }
}
