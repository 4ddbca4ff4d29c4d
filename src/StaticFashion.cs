public class StaticFashion : csvDataParent
{
    private StaticFashion() { }
    private volatile static StaticFashion _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Lazy load: only the first caller to pass the inner null check runs readData.
    /// </summary>
    public static StaticFashion Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticFashion();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
