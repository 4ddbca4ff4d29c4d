public class StaticVip_en_islam : csvDataParent
{
    private StaticVip_en_islam() { }
    private volatile static StaticVip_en_islam _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation.
    /// </summary>
    public static StaticVip_en_islam Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticVip_en_islam();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
