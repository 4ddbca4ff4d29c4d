public class StaticStar_award : csvDataParent
{
    private StaticStar_award() { }
    private volatile static StaticStar_award _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily on first call under the lock; readData runs only on creation.
    /// </summary>
    public static StaticStar_award Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticStar_award();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
