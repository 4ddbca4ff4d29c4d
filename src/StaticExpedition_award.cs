// 佣兵远征（奖励品）静态数据表
public class StaticExpedition_award : csvDataParent
{
    private StaticExpedition_award() { }
    private volatile static StaticExpedition_award _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked lock: the table is read once on first call, and later calls return that same
    /// instance.
    /// </summary>
    public static StaticExpedition_award Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new StaticExpedition_award();
                    _instance.readData();
                }
            }
        }
        return _instance;
    }
}
