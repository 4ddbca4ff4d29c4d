public class StaticSkilllevel : csvDataParent
{
    private StaticSkilllevel() { }
    private volatile static StaticSkilllevel _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation.
    /// </summary>
    public static StaticSkilllevel Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticSkilllevel();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
