public class StaticDungeon : csvDataParent
{
    private StaticDungeon() { }
    private volatile static StaticDungeon _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticDungeon Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticDungeon();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
