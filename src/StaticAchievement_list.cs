public class StaticAchievement_list : csvDataParent
{
    // same values as GlobalDef.AchievementType
    public enum AchievementType
    {
        COMPOSITE = 1,
        LIEUTENANT,
        DUNGEON,
        GENERAL,
        FYB,
        ENDLESS,
        SPECIAL,
        PVP,
    }
    private StaticAchievement_list() { }
    private volatile static StaticAchievement_list _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Created lazily under the lock, and readData runs only on creation.
    /// </summary>
    public static StaticAchievement_list Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticAchievement_list();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
