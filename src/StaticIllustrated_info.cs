/// <summary>
///  * 静态图鉴条目信息数据、即配表
/// </summary>
public class StaticIllustrated_info : csvDataParent
{
    private StaticIllustrated_info() { }
    private volatile static StaticIllustrated_info _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// First call builds this table and runs readData once; later calls skip the lock and reuse
    /// that instance.
    /// </summary>
    public static StaticIllustrated_info Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticIllustrated_info();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
