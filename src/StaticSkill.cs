public class StaticSkill : csvDataParent
{
    private StaticSkill() { }
    private volatile static StaticSkill _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticSkill Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticSkill();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
