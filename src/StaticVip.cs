public class StaticVip : csvDataParent
{
    private StaticVip() { }
    private volatile static StaticVip _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticVip Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticVip();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
