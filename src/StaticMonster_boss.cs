public class StaticMonster_boss : csvDataParent
{
    private StaticMonster_boss() { }
    private volatile static StaticMonster_boss _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation.
    /// </summary>
    public static StaticMonster_boss Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticMonster_boss();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
