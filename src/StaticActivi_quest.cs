public class StaticActivi_quest : csvDataParent
{
    private StaticActivi_quest() { }
    private volatile static StaticActivi_quest _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked lock: readData runs once, on the first call, and later calls skip the lock.
    /// </summary>
    public static StaticActivi_quest Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticActivi_quest();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
