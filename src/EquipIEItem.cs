/// <summary>
/// Reads equipment enhancement experience for a level held in templateID, choosing the column by
/// star: star 1 uses "exp" and "sum_exp", while star 3 uses "exp3" and "sum_exp3".
/// </summary>
public class EquipIEItem : BaseItem {
    private int star;

    public void ParseData(int level,int star)
    {
        this.templateID = level;
        this.star = star;
    }

    private static StaticEquip_intensify_exp datas
    {
        get
        {
            return StaticEquip_intensify_exp.Instance();
        }
    }
    public int expByUpgrade
    {
        get
        {
            return datas.getInt(templateID, star == 1 ? "exp" : "exp" + star);
        }
    }
    public int expByLevel
    {
        get
        {
            return datas.getInt(templateID, star == 1 ? "sum_exp" : "sum_exp" + star);
        }
    }

    public static int GetUpgradeExpByNextLv(int level, int star)
    {
        // Does the same lookup as expByUpgrade without needing an instance.
        return datas.getInt(level, star == 1 ? "exp" : "exp" + star);
    }
}
