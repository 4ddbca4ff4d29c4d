public class StaticTreasure : csvDataParent
{
    private StaticTreasure() { }
    private volatile static StaticTreasure _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticTreasure Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticTreasure();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
