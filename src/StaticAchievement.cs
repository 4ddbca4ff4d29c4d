public class StaticAchievement : csvDataParent
{
    private StaticAchievement() { }
    private volatile static StaticAchievement _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; readData loads the table when the instance is first made.
    /// </summary>
    public static StaticAchievement Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticAchievement();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
