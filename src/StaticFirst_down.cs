public class StaticFirst_down : csvDataParent
{
    private StaticFirst_down() { }
    private volatile static StaticFirst_down _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Built and read once on first access; the lock's inner null check stops a duplicate build.
    /// </summary>
    public static StaticFirst_down Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticFirst_down();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
