/*
 * Tracks a character's progress along the level's waypoint list and hands it the next point to
 * walk to. Each OnUpdate caches LevelFlowCtrl's waypoint list on first use and advances an index
 * when the character stands within minDis of a remaining point. It writes the next point's
 * position into m_char.wayPointPos, which Move2WayPointState reads. It returns Success while
 * points remain and Failure once the index passes the end.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 检测移动路点是否到达结束点
/// </summary>
[TaskCategory("AI")]
[TaskDescription("检测路点状态，到达终点则返回Failure，否则返回Success")]
class CheckWayPoint : Conditional
{
    /// <summary>
    /// 检测对象
    /// </summary>
    public Character m_char = null;

    protected Transform m_transform;

    List<LevelWayPoint> m_roadPoints = null;

    int m_iCurRoadPointIndex = 0;

    int m_iRoadPointCount = 0;

    /// <summary>
    /// This starts true so the first point is published on the first update, before the character
    /// has reached anything.
    /// </summary>
    bool m_bDirChanged = true;

    private float minDis = 0.05f;

    public CheckWayPoint()
    {
    }

    public override void OnAwake()
    {
    }

    public override void OnStart()
    {
        if (m_char == null)
        {
            m_char = GetComponent<Character>();
        }

        if (m_transform == null)
        {
            m_transform = transform;
        }
    }

    public override void OnEnd()
    {
    }

    public override TaskStatus OnUpdate()
    {
        if(m_char == null)
        {
            return TaskStatus.Success;
        }
             
        {
            if(m_roadPoints == null)
            {
                m_roadPoints = LevelFlowCtrl.instance.curConfig.wayCtrl.wayPoints;
            }

            if (checkRoadPointsEnd())
            {
                return TaskStatus.Failure;
            }
        }

        return TaskStatus.Success;
    }

    bool checkRoadPointsEnd()
    {
        bool ret = false;
        if(m_roadPoints != null)
        {
            m_iRoadPointCount = m_roadPoints.Count;

            // The search starts at the current index, and any match advances the index by exactly
            // one. With an empty list the index already equals the count, so the task fails at
            // once.
            for (int i = m_iCurRoadPointIndex; i < m_iRoadPointCount; i++)
            {
                var dis = Vector3.Distance(m_char.GetCurPos(), m_roadPoints[i].transform.position);
                if (dis < minDis)
                {
                    m_roadPoints[i].Init();
                    m_bDirChanged = true;
                    m_iCurRoadPointIndex++;
                    break;
                }
            }

            if (m_iCurRoadPointIndex >= m_iRoadPointCount)
            {
                m_bDirChanged = false;
                ret = true;
            }
            else
            {
                if (m_bDirChanged)
                {
                    m_bDirChanged = false;
                    m_char.wayPointPos = m_roadPoints[m_iCurRoadPointIndex].transform.position;
                }
            }
        }
       
        return ret;
    }
}
