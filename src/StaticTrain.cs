public class StaticTrain : csvDataParent
{
    private StaticTrain() { }
    private volatile static StaticTrain _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticTrain Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticTrain();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
