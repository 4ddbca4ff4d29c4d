public class StaticText : csvDataParent
{
    private StaticText() { }
    private volatile static StaticText _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticText Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticText();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
