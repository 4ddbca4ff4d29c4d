public class StaticGift : csvDataParent
{
    private StaticGift() { }
    private volatile static StaticGift _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked lock: readData runs only for the instance created inside the lock.
    /// </summary>
    public static StaticGift Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticGift();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
