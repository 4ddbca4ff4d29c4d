public class StaticTips : csvDataParent
{
    private StaticTips() { }
    private volatile static StaticTips _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticTips Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticTips();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
