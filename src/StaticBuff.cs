public class StaticBuff : csvDataParent
{
    private StaticBuff() { }
    private volatile static StaticBuff _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticBuff Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticBuff();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
