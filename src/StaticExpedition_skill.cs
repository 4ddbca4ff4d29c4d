public class StaticExpedition_skill : csvDataParent
{
    private StaticExpedition_skill() { }
    private volatile static StaticExpedition_skill _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Built on demand; the volatile field and second null check keep it to one construction and
    /// one read.
    /// </summary>
    public static StaticExpedition_skill Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticExpedition_skill();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
