public class StaticShop_en : csvDataParent
{
    private StaticShop_en() { }
    private volatile static StaticShop_en _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticShop_en Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticShop_en();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
