public class StaticEquip_extraction : csvDataParent
{
    private StaticEquip_extraction() { }
    private volatile static StaticEquip_extraction _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Loaded lazily; the lock and repeated null check make sure only one instance ever reads the
    /// data.
    /// </summary>
    public static StaticEquip_extraction Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticEquip_extraction();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
