public class StaticDaily_quest : csvDataParent
{
    private StaticDaily_quest() { }
    private volatile static StaticDaily_quest _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked lock: only the first caller inside the lock constructs the table and runs
    /// readData.
    /// </summary>
    public static StaticDaily_quest Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticDaily_quest();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
