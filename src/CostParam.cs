//技能升级消耗, 表中无此行时为-1
public class CostParam
{
    public int id;
    /// <summary>
    /// Both costs at -1 marks the max level. Any cost of 0 or more means there is still a level to
    /// buy.
    /// </summary>
    public int money1 = -1;
    public int money2 = -1;
    public int unlockLevel;

    public bool IsMax()
    {
        return money1 < 0 && money2 < 0;
    }
}
