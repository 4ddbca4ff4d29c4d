public class StaticInit_data : csvDataParent
{
    private StaticInit_data() { }
    private volatile static StaticInit_data _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticInit_data Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticInit_data();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
