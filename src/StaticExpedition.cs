public class StaticExpedition : csvDataParent
{
    private StaticExpedition() { }
    private volatile static StaticExpedition _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Single lazy instance; the null check inside the lock keeps two racing first calls from both
    /// loading.
    /// </summary>
    public static StaticExpedition Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticExpedition();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
