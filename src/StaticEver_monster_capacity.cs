public class StaticEver_monster_capacity : csvDataParent
{
    private StaticEver_monster_capacity() { }
    private volatile static StaticEver_monster_capacity _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Lazily built the first time it is asked for; readData runs once, under the lock, never
    /// again.
    /// </summary>
    public static StaticEver_monster_capacity Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticEver_monster_capacity();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
