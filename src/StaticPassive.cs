public class StaticPassive : csvDataParent
{
    private StaticPassive() { }
    private volatile static StaticPassive _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticPassive Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticPassive();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
