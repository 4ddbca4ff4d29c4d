public class StaticHero : csvDataParent
{
    private StaticHero() { }
    private volatile static StaticHero _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticHero Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticHero();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
