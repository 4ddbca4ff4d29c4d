public class StaticExtraction : csvDataParent
{
    private StaticExtraction() { }
    private volatile static StaticExtraction _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// First call loads the table under the lock; later calls skip locking once the field is set.
    /// </summary>
    public static StaticExtraction Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticExtraction();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
