public class StaticPotion : csvDataParent
{
    private StaticPotion() { }
    private volatile static StaticPotion _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticPotion Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticPotion();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
