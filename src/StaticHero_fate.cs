public class StaticHero_fate : csvDataParent
{
    private StaticHero_fate() { }
    private volatile static StaticHero_fate _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Built once on first call; afterwards the volatile field is returned without taking the lock.
    /// </summary>
    public static StaticHero_fate Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticHero_fate();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
