public class StaticShop2 : csvDataParent
{
    private StaticShop2() { }
    private volatile static StaticShop2 _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticShop2 Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticShop2();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
