public class StaticEquip_intensify_attribute : csvDataParent
{
    private StaticEquip_intensify_attribute() { }
    private volatile static StaticEquip_intensify_attribute _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation.
    /// </summary>
    public static StaticEquip_intensify_attribute Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticEquip_intensify_attribute();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
