public class StaticVip_TW : csvDataParent
{
    private StaticVip_TW() { }
    private volatile static StaticVip_TW _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticVip_TW Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticVip_TW();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
