/*
 * Holds timers and ticks each one once per Update call; a timer whose Update returns false is
 * removed and the loop stops there, so the timers after it wait for the next call.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimerManager
{
    public int m_count;
    public List<Timer> m_aryTimers;
    public TimerManager()
    {
        m_aryTimers = new List<Timer>();
    }
    public void Update()
    {
        for (int i = 0; i < m_aryTimers.Count; i++)
        {
            bool m = m_aryTimers[i].Update();
            if (!m)
            {
                if (m_aryTimers.Count > 0)
                {
                    m_aryTimers.RemoveRange(i, 1);
                }
                break;
            }
        }
    }

    public void Add(Timer timer)
    {
        m_aryTimers.Add(timer);
    }

    public void Remove(Timer timer)
    {
        m_aryTimers.Remove(timer);
    }
}
