public class StaticCollection_sys : csvDataParent
{
    private StaticCollection_sys() { }
    private volatile static StaticCollection_sys _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Lazy load on first call; the lock with inner null check keeps readData from running twice.
    /// </summary>
    public static StaticCollection_sys Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticCollection_sys();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
