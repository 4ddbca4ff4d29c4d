public class StaticAi_boss : csvDataParent
{
    private StaticAi_boss() { }
    private volatile static StaticAi_boss _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// The volatile field and the second null check stop two first callers from each building a
    /// table.
    /// </summary>
    public static StaticAi_boss Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticAi_boss();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
