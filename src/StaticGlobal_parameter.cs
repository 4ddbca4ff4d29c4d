public class StaticGlobal_parameter : csvDataParent
{
    private StaticGlobal_parameter() { }
    private volatile static StaticGlobal_parameter _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock; the table is read once per process.
    /// </summary>
    public static StaticGlobal_parameter Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticGlobal_parameter();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }

    /// <summary>
    /// Returns the "parameter" column of row id as a float.
    /// </summary>
    public float GetParam(int id)
    {
        return getFloat(id, "parameter");
    }
}
