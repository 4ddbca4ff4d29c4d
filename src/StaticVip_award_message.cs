public class StaticVip_award_message : csvDataParent
{
    private StaticVip_award_message() { }
    private volatile static StaticVip_award_message _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation, once.
    /// </summary>
    public static StaticVip_award_message Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticVip_award_message();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
