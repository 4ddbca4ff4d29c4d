public class StaticGuide : csvDataParent
{
    private StaticGuide() { }
    private volatile static StaticGuide _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Table loaded lazily on first call; repeated calls return the same instance without reading
    /// again.
    /// </summary>
    public static StaticGuide Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticGuide();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
