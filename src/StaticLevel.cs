public class StaticLevel : csvDataParent
{
    private StaticLevel() { }
    private volatile static StaticLevel _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticLevel Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticLevel();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
