public class StaticVip_en : csvDataParent
{
    private StaticVip_en() { }
    private volatile static StaticVip_en _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticVip_en Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticVip_en();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
