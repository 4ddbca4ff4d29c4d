/*
 * Describes an enhancement material from StaticMaterial and computes the experience and coins it
 * yields. selfExp applies the VIP material bonus to the table's value1, activityExp adds the
 * activity bonus on top of selfExp, and gainExp sums the two. The static helpers total these over
 * several items or over the whole material bag, and every value is recomputed on access, so it
 * reflects the bonuses in force when read.
 */
using UnityEngine;
/// <summary>
/// 强化材料
/// </summary>
public class EquipMatItem : BaseItem
{
    public EquipMatItem()
    {
    }

    public EquipMatItem(int id,int num = 1)
    {
        // num defaults to 1 and is stored as haveNum.
        this.templateID = id;
        this.haveNum = num;
    }

    private StaticMaterial datas
    {
        get
        {
            return StaticMaterial.Instance();
        }
    }

    /// <summary>
    /// 该强化材料，可获得的全部经验
    /// </summary>
    public int gainExp
    {
        get
        {
            return this.activityExp + this.selfExp;
        }
    }

    /// <summary>
    /// 自身提供的经验
    /// </summary>
    public int selfExp
    {
        get
        {
            // The bonus is a percentage: value1 100 with rate 15 gives floor(115.0) = 115, and a
            // rate of 0 returns value1 unchanged.
            int rate = VipDataManager.GetMaterialBonus();
            int value1 = datas.getInt(this.templateID, "value1");
            if (rate == 0) return value1;
            float value = value1 * (1f + rate * 1.0f / 100f);
            return Mathf.FloorToInt(value);
        }
    }

    /// <summary>
    /// 活动附加经验
    /// </summary>
    public int activityExp
    {
        get
        {
            int bonus = ActivityDataManager.getInstance().checkReinforcementEquip();
            int bonusExp = 0;
            if(bonus == 0) return bonusExp;
            // The activity percentage applies to the already boosted selfExp, and only the
            // increase is returned: selfExp 115 with bonus 10 gives floor(126.5) - 115 = 11, so
            // gainExp is 126.
            float value = this.selfExp * (1f + bonus * 1.0f / 100f);
            bonusExp = Mathf.FloorToInt(value) - this.selfExp;
            return bonusExp;
        }
    }

    public int coin
    {
        get
        {
            return datas.getInt(this.templateID, "value2");

        }
    }

    public int quality
    {
        get
        {
            return datas.getInt(templateID, "quality");
        }
    }
    public string icon
    {
        get
        {
            return datas.getStr(templateID, "icon");
        }
    }
    public string name
    {
        get
        {
            return TextDataManager.GetStrFromStaticData(datas, this.templateID, "name");
        }
    }

    public static string GetName(int _id)
    {
        return TextDataManager.GetStrFromStaticData(StaticMaterial.Instance(), _id, "name");
    }
    public string material_type
    {
        get
        {
            return datas.getStr(templateID, "material_type");
        }
    }
    public string description
    {
        get
        {
            return datas.getStr(templateID, "description");
        }
    }
    public int payCoin
    {
        get
        {
            return datas.getInt(templateID, "sellprice1");
        }
    }
    public int payGem
    {
        get
        {
            return datas.getInt(templateID, "sellprice2");
        }
    }

    public int sellCoin
    {
        get
        {
            return datas.getInt(templateID, "sell2system");
        }
    }

    public int maxCount
    {
        get
        {
            return datas.getInt(templateID, "maxcount");
        }
    }

    /// <summary>
    /// 【静态】根据强化材料，获取可获得的全部经验
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    public static int GetExp(params EquipMatItem[] items)
    {
        // An empty call returns 0, and each item passed counts once, whatever its haveNum.
        int retval = 0;
        for (int _i = 0; _i < items.Length; _i++)
        {
            retval += items[_i].gainExp;
        }
        return retval;
    }

    /// <summary>
    /// 【静态】根据强化材料，获取该材料自身提供的经验
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    public static int GetExpBySelf(params EquipMatItem[] items)
    {
        int retval = 0;
        for (int _i = 0; _i < items.Length; _i++)
        {
            retval += items[_i].selfExp;
        }
        return retval;
    }

    public static int GetExpByActivity(params EquipMatItem[] items)
    {
        int retval = 0;
        for (int _i = 0; _i < items.Length; _i++)
        {
            retval += items[_i].activityExp;
        }
        return retval;
    }

    /// <summary>
    /// 选中全部的强化材料时，全部用上，获得的经验
    /// </summary>
    /// <returns></returns>
    public static int GetAllExp()
    {
        int retval = 0;
        foreach (BaseItem item in BagManager.instance.getMaterialBag().GetDict().Values)
        {
            if (item is EquipMatItem)
            {
                EquipMatItem mat = item as EquipMatItem;
                // Adds gainExp once per unit held, so 4 units at 126 contribute 504; bag entries
                // that are not materials are skipped.
                for (int _i = 0; _i < mat.haveNum; _i++)
                {
                    retval += mat.gainExp;
                }
            }
        }
        return retval;
    }

    /// <summary>
    /// 【静态】根据强化材料数量，获取花费的铜币数
    /// </summary>
    /// <param name="items"></param>
    /// <returns></returns>
    public static int GetCost(params EquipMatItem[] items)
    {
        // Sums the "value2" column once per item passed, not once per unit held.
        int retval = 0;
        for (int _i = 0; _i < items.Length; _i++)
        {
            retval += items[_i].coin;
        }
        return retval;
    }
}
