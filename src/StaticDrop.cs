public class StaticDrop : csvDataParent
{
    private StaticDrop() { }
    private volatile static StaticDrop _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Built on first call; the second null check inside the lock stops a duplicate readData.
    /// </summary>
    public static StaticDrop Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticDrop();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
