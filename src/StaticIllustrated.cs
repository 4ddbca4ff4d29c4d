/// <summary>
/// 静态图鉴数据、即配表
/// </summary>
public class StaticIllustrated : csvDataParent
{
    private StaticIllustrated() { }
    private volatile static StaticIllustrated _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Loaded on first access; the inner null check keeps a second waiting caller from reading it
    /// again.
    /// </summary>
    public static StaticIllustrated Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticIllustrated();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
