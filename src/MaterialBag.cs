/*
 * Bag that, for equipment materials added under statistics keys 21 to 29, records count times
 * per-item exp as global data, then adds normally.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class MaterialBag : BagStruct
{
    public MaterialBag()
    {

    }

    public override void addItem(BaseItem item, UDStatistics.DataKey udsKey)
    {
        if(item is EquipMatItem)
        {
            // 添加装备经验 在装备培养界面才统计到全局信息中
            int intKey = (int)udsKey;
            // E.g. haveNum 3 with selfExp 10 records 30.
            if (intKey > 20 && intKey < 30)
            {
                EquipMatItem mat = item as EquipMatItem;
                int totalExp = (int)mat.haveNum * mat.selfExp;
                UDStatistics.instance.AddGlobalData(udsKey,totalExp);
            }
        }
        base.addItem(item, udsKey);
    }
}
