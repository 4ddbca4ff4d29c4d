using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UserPro = GlobalDef.UserPro;

//背包管理: 普通, 装备, 材料, 药水
public class BagManager : MonoBehaviour
{
    /// <summary>
    /// PACK_TYPE uses the same numbers as BagType.
    /// </summary>
    public enum BagType
    {
        NOR = 0,
        EQU = 1,
        MAT = 2,
        POT = 3,
    }

    public enum PACK_TYPE
    {
        NORMAL = 0,
        EQUIPMENT = 1,
        MATERIAL = 2,
        POTION = 3,
    }

    public static BagManager instance
    {
        get { return MonoInstancePool.getInstance<BagManager>(true); }
    }

    private BagStruct normalBag = new BagStruct();
    private EquipmentBag equipmentBag = new EquipmentBag();
    /// <summary>
    /// Declared as BagStruct but built as MaterialBag, so its overrides apply.
    /// </summary>
    private BagStruct materialBag = new MaterialBag();
    private BagStruct potionBag = new BagStruct();

    //新玩家的初始材料(初始装备穿在主角身上)
    public void initData()
    {
        normalBag.clear();
        materialBag.clear();
        potionBag.clear();
        // The equipment bag is replaced rather than cleared.
        equipmentBag = new EquipmentBag();
        InitData init = InitData.instance();
        // Starting stones are added only when both id and count are positive.
        if (init.EquipmentStoneID > 0 && init.EquipmentStoneNum > 0)
        {
            materialBag.addItem(new EquipMatItem(init.EquipmentStoneID, init.EquipmentStoneNum), UDStatistics.DataKey.ItemByOther);
        }
    }

    public EquipmentBag getEquipmentBag()
    {
        return equipmentBag;
    }

    public BagStruct getMaterialBag()
    {
        return materialBag;
    }

    public BagStruct getPotionBag()
    {
        return potionBag;
    }

    /// <summary>
    /// EQU and unknown types give null. Equipment is reached through getEquipmentBag.
    /// </summary>
    public BagStruct getBagByType(int type)
    {
        switch (type)
        {
            case (int)BagType.NOR:
                return normalBag;
            case (int)BagType.MAT:
                return materialBag;
            case (int)BagType.POT:
                return potionBag;
        }
        return null;
    }

    public BagStruct getBagByType(System.Enum type)
    {
        // Converts any enum by its number, so BagType and PACK_TYPE both work.
        return getBagByType(System.Convert.ToInt32(type));
    }

    public bool IsFullByEquipment()
    {
        return equipmentBag.IsMax();
    }

    public void saveByType(System.Enum type)
    {
        saveByType(System.Convert.ToInt32(type));
    }

    public void saveByType(int type)
    {
        switch (type)
        {
            case (int)BagType.NOR:
                PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_NORMAL_BAG], normalBag.serializeArrData());
                break;
            case (int)BagType.EQU:
                PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_EQUIPMENT_BAG], equipmentBag.serializeArrData());
                // Equipment writes two keys: items and extended slots.
                PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_EXTEND_EQUIP_SLOTS], equipmentBag.serializeArrData2());
                break;
            case (int)BagType.MAT:
                PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_MATERIAL_BAG], materialBag.serializeArrData());
                break;
            case (int)BagType.POT:
                PlayerPrefsX.SetIntArray(UserDataDef.UserProName[(int)UserPro.PRO_MEDICINE_BAG], potionBag.serializeArrData());
                break;
        }
        // Runs after each single bag, so saveData calls it four times.
        GlobalFunc.SaveData();
    }

    public void saveData()
    {
        // Relies on bag types being 0 to 3 with no gaps.
        for (int i = (int)BagType.NOR; i <= (int)BagType.POT; i++)
        {
            saveByType(i);
        }
    }
}
