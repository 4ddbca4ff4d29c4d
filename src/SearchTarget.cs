/*
 * Chooses an attack target for a behaviour-tree node according to the character's side. OnStart
 * may first redirect a non-boss to Game.myGeneral, then keeps any current target that can still be
 * attacked. Otherwise it picks one: monsters and bosses take the nearest living player building,
 * then the convoy, then the player. Player and attendant characters search enemies and then enemy
 * buildings near the player, and enemy players and their attendants take the player. OnUpdate
 * commits the choice and faces it for Success, or idles for Failure.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

[TaskCategory("AI"), TaskDescription("搜索目标，如果存在多个目标那么就找距离最近的那一个")]
public class SearchTarget : BaseState
{
    public string targetTag = "Player";
    public List<string> targetTagList = new List<string>();
    public float search_radius = 1.5f;

    private int type;
    private Character target;

    public SearchTarget(string name) : base(name)
    {

    }

    public SearchTarget()
    {

    }

    public override void OnAwake()
    {
        
    }

    public override void OnStart()
    {
        initData();

        // The switch to the general needs all of these: the character is not a boss, it already
        // has a target that is not an attendant, the general can be attacked, and the general's
        // damage share is above half. For example, 0.6 passes and 0.5 does not.
        if (!m_char.IsBoss() && m_char.target && !m_char.target.IsAttendant() && Game.myGeneral && Game.myGeneral.CanBeAtk() && m_char.GetGeneralDamagePercent() > 0.5f)
        {
            m_char.ChangeTarget(Game.myGeneral, false);
        }

        target = null;
        if (m_char.target == null || !m_char.target.CanBeAtk())
        {
            m_char.ChangeTarget(null, true);
            Character c = null;
            if (m_char.IsMonster() || m_char.IsBoss())
            {
                List<EnemyDoor> list = BuildCtrl.instance.GetPlayerBuild();
                c = GetBuildTarget(list);
                if (c == null)
                {
                    c = Game.myConvoy;
                }
                // The player fallback applies only while targetTag holds its default "Player".
                if (c == null && targetTag == "Player")
                    c = Game.myPlayer;
            }
            else if (m_char.IsAttendant() || m_char.IsPlayer())
            {
                c = GetTarget();
            }
            else if (m_char.IsEnemyPlayer() || m_char.IsEnmeyAttendant())
            {
                MyPlayer player = Game.myPlayer;
                if (player && player.CanBeAtk())
                    c = player;
            }

            if (c != null)
                target = c;
        }

        if (target == null && m_char.target != null)
            target = m_char.target;
    }

    /// <summary>
    /// Linear scan for the closest building that is neither null nor dead, with no radius limit. An
    /// empty or all-dead list gives null, and because the search starts at 99999, a building at
    /// that distance or farther is never picked.
    /// </summary>
    private Character GetBuildTarget(List<EnemyDoor> buildLst)
    {
        float min_dis = 99999;
        float dis = 0;
        Character b = null;
        Vector3 curPos = m_char.GetCurPos();
        for (int i = 0; i < buildLst.Count; i++)
        {
            EnemyDoor build = buildLst[i];
            if (build == null || build.IsDead())
                continue;
            dis = Vector3.Distance(curPos, build.GetCurPos());
            if (dis < min_dis)
            {
                min_dis = dis;
                b = build;
            }
        }
        return b;
    }

    public override void OnEnd()
    {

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

    private Character GetTarget()
    {
        Character tmp = null;

        // Both searches are centred on the player's position rather than this character's, so
        // search_radius is measured from the player.
        Vector3 player_pos = Game.myPlayer.GetCurPos();

        tmp = GetEnemy(player_pos);
        if (tmp == null)
            tmp = GetEnemyBuild(player_pos);

        return tmp;
    }

    private Character GetEnemy(Vector3 centerPos)
    {
        List<Enemy> list = EnemyCtrl.instance.GetExistingEnemies();
        return GetNearest(centerPos, list);
    }

    /// <summary>
    /// Copies the buildings into a List&lt;Enemy&gt; so they can pass through GetNearest, which
    /// means EnemyDoor must be assignable to Enemy. The temporary list is cleared once the result
    /// is known.
    /// </summary>
    private Character GetEnemyBuild(Vector3 centerPos)
    {
        List<EnemyDoor> buildList = BuildCtrl.instance.GetEnemyBuild();
        List<Enemy> canBeAtkBuilds = new List<Enemy>();
        for (int i = 0; i < buildList.Count; i++)
        {
            canBeAtkBuilds.Add(buildList[i]);
        }
        Character result = GetNearest(centerPos, canBeAtkBuilds);
        canBeAtkBuilds.Clear();
        canBeAtkBuilds = null;

        return result;
    }

    /// <summary>
    /// Considers only attackable units strictly within search_radius of centerPos. The first boss
    /// found in range is returned at once, even if a closer ordinary unit was already recorded;
    /// otherwise the nearest unit wins. With radius 1.5, units at 1.2 and 0.9 give the 0.9 one, but
    /// a boss at 1.4 reached later in the list replaces it.
    /// </summary>
    private Character GetNearest(Vector3 centerPos, List<Enemy> list)
    {
        Character tmp = null;
        int length = list.Count;
        float min_dis = 99999;
        for (int i = 0; i < length; i++)
        {
            Enemy e = list[i];
            if (!e.CanBeAtk())
                continue;
            float dis = Vector3.Distance(centerPos, e.GetCurPos());
            if (dis < search_radius)
            {
                if (e.IsBoss())
                {
                    tmp = e;
                    break;
                }
                else
                {
                    if (dis < min_dis)
                    {
                        min_dis = dis;
                        tmp = e;
                    }
                }
            }
        }
        return tmp;
    }
}
