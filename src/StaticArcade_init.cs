public class StaticArcade_init : csvDataParent
{
    private StaticArcade_init() { }
    private volatile static StaticArcade_init _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// First call builds the table and loads it; the second null check, inside the lock, prevents a
    /// duplicate build.
    /// </summary>
    public static StaticArcade_init Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticArcade_init();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
