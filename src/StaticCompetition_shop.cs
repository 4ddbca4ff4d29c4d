public class StaticCompetition_shop : csvDataParent
{
    private StaticCompetition_shop() { }
    private volatile static StaticCompetition_shop _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// The table is read once, on first access; the volatile field lets later callers skip the
    /// lock.
    /// </summary>
    public static StaticCompetition_shop Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticCompetition_shop();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
