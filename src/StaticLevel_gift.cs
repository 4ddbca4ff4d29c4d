public class StaticLevel_gift : csvDataParent
{
    private StaticLevel_gift() { }
    private volatile static StaticLevel_gift _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation.
    /// </summary>
    public static StaticLevel_gift Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticLevel_gift();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
