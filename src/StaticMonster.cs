public class StaticMonster : csvDataParent
{
    private StaticMonster() { }
    private volatile static StaticMonster _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticMonster Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticMonster();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
