/*
 * Picks an attack target for a behaviour-tree node in player-versus-player play. OnStart keeps the
 * character's current target while it can still be attacked. Otherwise it clears that target and
 * picks the opposing player: the player and the enemy player take each other, and either kind of
 * attendant takes the local player if that player can be attacked. OnUpdate then commits the
 * choice and faces it for Success, or idles the character for Failure.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("AI"), TaskDescription("搜索目标，如果存在多个目标那么就找距离最近的那一个")]
public class PvpSearchTarget : BaseState
{
    public List<string> targetTagList = new List<string>();
    public float search_radius = 1.5f;

    private int type;
    private Character target;

    public PvpSearchTarget(string name) : base(name)
    {

    }

    public PvpSearchTarget()
    {

    }

    public override void OnStart()
    {
        initData();

        // Reset on each start so a choice from an earlier run of this node is not reused.
        target = null;
        if (m_char.target == null || !m_char.target.CanBeAtk())
        {
            m_char.ChangeTarget(null, true);
            Character c = null;
            if (m_char.IsPlayer() || m_char.IsEnemyPlayer())
            {
                c = GetPlayer();
                if (!c.CanBeAtk())
                    c = null;
            }
            else if (m_char.IsEnmeyAttendant() || m_char.IsAttendant())
            {
                MyPlayer player = ObjectManager.myPlayer;
                if (player && player.CanBeAtk())
                    c = player;
            }

            if (c != null)
                target = c;
        }

        if (target == null && m_char.target != null)
            target = m_char.target;
    }

    public override TaskStatus OnUpdate()
    {
        if (target != null)
        {
            m_char.ChangeTarget(target, false);
            setDir(1);
            return TaskStatus.Success;
        }
        else
        {
            m_char.SetCurActionState(enStat.STAT_ACTION_IDLE);
            return TaskStatus.Failure;
        }
    }

    /// <summary>
    /// Maps the player to the enemy player and the reverse; any other character gets null.
    /// </summary>
    private Character GetPlayer()
    {
        if (m_char.IsPlayer())
            return ObjectManager.enemyPlayer;
        if (m_char.IsEnemyPlayer())
            return ObjectManager.myPlayer;
        return null;
    }
}
