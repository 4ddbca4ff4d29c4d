public class StaticHero_skilllevel : csvDataParent
{
    private StaticHero_skilllevel() { }
    private volatile static StaticHero_skilllevel _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Lazy single instance; readData runs once, under the lock, for whichever caller gets there
    /// first.
    /// </summary>
    public static StaticHero_skilllevel Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticHero_skilllevel();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
