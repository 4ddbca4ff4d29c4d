public class StaticMoney_buy : csvDataParent
{
    private StaticMoney_buy() { }
    private volatile static StaticMoney_buy _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticMoney_buy Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticMoney_buy();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
