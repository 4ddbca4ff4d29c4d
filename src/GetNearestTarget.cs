/*
 * Chooses the character's attack target and pushes it to the character in OnUpdate, which returns
 * Success with a target and Failure without one. A target set elsewhere on m_char.target is
 * adopted first and timestamped. Otherwise, a held target is dropped once more than maxTime
 * seconds have passed since that timestamp. In PVP mode the candidate is the opposing general, or
 * the opposing player when the general cannot be attacked, with the side chosen by IsAttendant.
 * Outside PVP it keeps a still-attackable target, or searches enemies and then enemy buildings
 * within atk_radius of the local player.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using System.Collections.Generic;

[TaskCategory("AI")]
[TaskDescription("副将AI:搜索范围内最近的敌人")]
public class GetNearestTarget : BaseState
{
    public float atk_radius = 1.5f;
    Character target;

    /// <summary>
    /// This is set only when a new m_char.target is adopted; targets found by searching do not
    /// refresh it.
    /// </summary>
    float timeRecord;

    List<Character> targetPool = new List<Character>();

    float maxTime = 5.0f;
  
    public GetNearestTarget(string name)
        : base(name)
    {
    }

    public GetNearestTarget()
    {
    }

    public override void OnAwake()
    {
    }

    public override void OnStart()
    {
        initData();

        if (m_char.IsDead())
        {
            bExitCurState = true;
            return;
        }

        if (LevelData.IsPVPMode)
        {
            GetPVPTarget();
        }
        else
        {
            GetTarget();
        }
    }

    void GetPVPTarget()
    {
        // Taking a fresh target from the character resets the timeout and skips the search for
        // this run.
        if (target != m_char.target && m_char.target != null && m_char.target.CanBeAtk())
        {
            timeRecord = Time.time;
            target = m_char.target;
            return;
        }

        UpdateTime();

        // When no candidate is attackable, the previous target is left as it is, unless UpdateTime
        // has just cleared it.
        targetPool.Clear();

        if(m_char.IsAttendant())
        {
            if (ObjectManager.enemyGeneral != null && ObjectManager.enemyGeneral.CanBeAtk())
            {
                targetPool.Add(ObjectManager.enemyGeneral);
            }
            else if (ObjectManager.enemyPlayer != null && ObjectManager.enemyPlayer.CanBeAtk())
            {
                targetPool.Add(ObjectManager.enemyPlayer);
            }
        }
        else
        {
            if (ObjectManager.myGeneral != null && ObjectManager.myGeneral.CanBeAtk())
            {
                targetPool.Add(ObjectManager.myGeneral);
            }
            else if (ObjectManager.myPlayer != null && ObjectManager.myPlayer.CanBeAtk())
            {
                targetPool.Add(ObjectManager.myPlayer);
            }
        }


        if (targetPool.Count > 1)
        {
            float minDis = 9.999999E+06f;

            for (int i = 0; i < targetPool.Count; i++)
            {
                float dis = Vector3.Distance(m_char.GetCurPos(), targetPool[i].GetCurPos());

                if (dis <= minDis)
                {
                    target = targetPool[i];
                    dis = minDis;
                }
            }
        }
        else if (targetPool.Count == 1)
        {
            target = targetPool[0];
        }
    }

    void GetTarget()
    {
        if (target != m_char.target && m_char.target != null && m_char.target.CanBeAtk())
        {
            timeRecord = Time.time;
            target = m_char.target;
            return;
        }

        UpdateTime();

        // The search is centred on the local player, not on this character, so it picks enemies
        // near the player.
        Vector3 playerPos = Game.myPlayer.GetCurPos();

        if (target != null && target.CanBeAtk())
        {
            return;
        }

        target = null;
        m_char.ChangeTarget(null);

        target = GetEnemy(playerPos);

        if (target == null)
        {
            target = GetEnemyBuild(playerPos);
        }
    }

    Character GetEnemy(Vector3 centerPos)
    {
        List<Enemy> list = EnemyCtrl.instance.GetExistingEnemies();
        Character tg = GetNearest(centerPos, list);
        return tg;
    }

    Character GetEnemyBuild(Vector3 centerPos)
    {
        List<EnemyDoor> list = BuildCtrl.instance.GetEnemyBuild();

        // EnemyDoor items are copied into a List<Enemy> so the same GetNearest scan can rank
        // buildings.
        List<Enemy> eList = new List<Enemy>();

        for(int i = 0 ; i < list.Count ; i++)
        {
            eList.Add(list[i]);
        }

        Character tg = GetNearest(centerPos, eList);

        eList.Clear();
        eList = null;

        return tg;
    }

    Character GetNearest(Vector3 centerPos ,List<Enemy> list)
    {
        Character ret = null;

        int iAllCount = list.Count;
        float minDis = 99999;

        for (int i = 0; i < iAllCount; i++)
        {
            Enemy tmp = list[i];
            if(!tmp.CanBeAtk())
            {
                continue;
            }

            float curDis = Vector3.Distance(centerPos, tmp.GetCurPos());
            // Only enemies within atk_radius count. A boss inside that radius replaces any earlier
            // choice and ends the scan. Example with radius 1.5: enemies at 0.6 and 1.2 yield the
            // one at 0.6, but yield the one at 1.2 if it is a boss. An enemy at 1.6 is ignored.
            if (curDis < atk_radius)
            {
                if (tmp.IsBoss())
                {
                    ret = tmp;
                    break;
                }
                else
                {
                    if (curDis < minDis)
                    {
                        minDis = curDis;
                        ret = tmp;
                    }
                }
            }
        }

        return ret;
    }

    void UpdateTime()
    {
        var curTime = Time.time;

        // Example: a target adopted at time 10 is cleared by a run at 15.5, since 5.5 exceeds the
        // maxTime of 5.
        if (curTime - timeRecord > maxTime)
        {
            m_char.ChangeTarget(null);
            target = null;
        }
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        if (target != null)
        {
            m_char.ChangeTarget(target);
            setDir(1);
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }
}
