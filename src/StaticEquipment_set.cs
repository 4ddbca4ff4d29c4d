public class StaticEquipment_set : csvDataParent
{
    private StaticEquipment_set() { }
    private volatile static StaticEquipment_set _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// First access builds and reads the table; afterwards the volatile null check returns it
    /// without locking.
    /// </summary>
    public static StaticEquipment_set Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticEquipment_set();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
