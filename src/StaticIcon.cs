// 静态头像数据表
public class StaticIcon : csvDataParent
{
    private StaticIcon() { }
    private volatile static StaticIcon _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked lock: the table is read once and the same instance is shared afterwards.
    /// </summary>
    public static StaticIcon Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticIcon();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
