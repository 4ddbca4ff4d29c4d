using UnityEngine;

//装备存档数据
public class LocalEquipData
{
    public int id;
    public int level;
    public int exp;
    public int stepLevel;

    public LocalEquipData()
    {
    }

    /// <summary>
    /// Level, exp and step level default to 0 for a newly gained equip.
    /// </summary>
    public LocalEquipData(int id, int level = 0, int exp = 0, int stepLevel = 0)
    {
        this.id = id;
        this.level = level;
        this.exp = exp;
        this.stepLevel = stepLevel;
    }
}
