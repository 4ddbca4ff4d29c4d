public class StaticLead_level : csvDataParent
{
    private StaticLead_level() { }
    private volatile static StaticLead_level _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation.
    /// </summary>
    public static StaticLead_level Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticLead_level();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
