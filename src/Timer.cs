/*
 * A countdown driven by Time.deltaTime whose Update returns false only when the callback returns
 * false, which tells the owner to remove it. Handles come from a static counter, so the first
 * timer gets 1.
 */
using UnityEngine;

public class Timer
{
    public delegate bool TimerCallFunc(object[] param = null);

    public int m_handle;
    public float m_curTime;
    public float m_delay;
    public TimerCallFunc m_func;
    public object[] m_param;
    public bool m_loop;

    public static int s_handleTotal = 0;

    public Timer(float delay, TimerCallFunc func, bool _loop, object[] param = null)
    {
        m_delay = delay;
        m_func = func;
        m_curTime = 0.0f;
        m_loop = _loop;
        m_param = param;
        s_handleTotal++;
        m_handle = s_handleTotal;
    }
    public bool Update()
    {
        m_curTime += Time.deltaTime;
        if (m_curTime >= m_delay)
        {
            if (m_loop)
                m_curTime -= m_delay;
            bool result = m_func(m_param);
            return result;
        }
        return true;
    }
}
