/*
 * Base owned-item record holding template id, count (starting at 1), level and exp as ObscuredInt,
 * with type looked up from ConfigManager by template id.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class BaseItem
{

    public BaseItem()
    {
        haveNum = 1;
    }

    public ObscuredInt templateID
    {
        get;
        set;
    }

    public ObscuredInt haveNum
    {
        get;
        set;
    }

    public ObscuredInt level
    {
        get;
        set;
    }
    // 经验属性

    public ObscuredInt exp
    {
        get;
        set;
    }

    public int type
    {
        get{ return ConfigManager.getInstance().getTypeByTemplateID((int)templateID);}
    }


    public void addNum (int num)
    {
        haveNum = haveNum + num;
    }

    /// <summary>
    /// Subclasses override this to fill template-derived fields; the base does nothing.
    /// </summary>
    public virtual void readData ()
    {
        ;
    }
}
