public class StaticEquipment : csvDataParent
{
    private StaticEquipment() { }
    private volatile static StaticEquipment _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticEquipment Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticEquipment();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
