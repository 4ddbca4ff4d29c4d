public class StaticSet_function : csvDataParent
{
    private StaticSet_function() { }
    private volatile static StaticSet_function _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation.
    /// </summary>
    public static StaticSet_function Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticSet_function();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
