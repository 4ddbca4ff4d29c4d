public class StaticMaterial : csvDataParent
{
    private StaticMaterial() { }
    private volatile static StaticMaterial _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticMaterial Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticMaterial();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
