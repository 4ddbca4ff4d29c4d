public class StaticShop3 : csvDataParent
{
    private StaticShop3() { }
    private volatile static StaticShop3 _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticShop3 Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticShop3();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
