public class StaticAward_message : csvDataParent
{
    private StaticAward_message() { }
    private volatile static StaticAward_message _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked lock: after the first call returns, the table is never rebuilt or reread.
    /// </summary>
    public static StaticAward_message Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticAward_message();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
