public class StaticEver_award : csvDataParent
{
    private StaticEver_award() { }
    private volatile static StaticEver_award _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked lock: the inner null check stops a second caller that waited on the lock from
    /// rebuilding.
    /// </summary>
    public static StaticEver_award Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticEver_award();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
