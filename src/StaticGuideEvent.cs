public class StaticGuideEvent : csvDataParent
{
    private StaticGuideEvent() { }
    private volatile static StaticGuideEvent _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// The second null check inside the lock keeps racing first callers from each running readData.
    /// </summary>
    public static StaticGuideEvent Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticGuideEvent();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
