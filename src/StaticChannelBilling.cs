public class StaticChannelBilling : csvDataParent
{
    private StaticChannelBilling() { }
    private volatile static StaticChannelBilling _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Same lazy double-checked load as the other tables, but rows are keyed by string.
    /// </summary>
    public static StaticChannelBilling Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticChannelBilling();
                    // Set before readData so the single load already uses string keys; it is set
                    // nowhere else.
                    _instance.bUseStringKey = true;
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
