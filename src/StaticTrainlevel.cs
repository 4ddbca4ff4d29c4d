public class StaticTrainlevel : csvDataParent
{
    private StaticTrainlevel() { }
    private volatile static StaticTrainlevel _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation.
    /// </summary>
    public static StaticTrainlevel Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticTrainlevel();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
