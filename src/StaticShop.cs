public class StaticShop : csvDataParent
{
    private StaticShop() { }
    private volatile static StaticShop _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticShop Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticShop();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
