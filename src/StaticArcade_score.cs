public class StaticArcade_score : csvDataParent
{
    private StaticArcade_score() { }
    private volatile static StaticArcade_score _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Loaded lazily on first use; the lock and inner null check keep it to a single readData call.
    /// </summary>
    public static StaticArcade_score Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticArcade_score();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
