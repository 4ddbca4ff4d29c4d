using GlobalDef;

/// <summary>
/// Tells an item's type from the table that holds its template id, checked in the same order as
/// GlobalFunc.GetAward.
/// </summary>
public class ConfigManager
{
    private static ConfigManager instance = null;

    public static ConfigManager getInstance()
    {
        if (instance == null)
        {
            instance = new ConfigManager();
        }
        return instance;
    }

    public int getTypeByTemplateID(int templateID)
    {
        if (StaticEquipment.Instance().HasData(templateID))
            return (int)ItemType.ITEM_EQUIPMENT;
        if (StaticMaterial.Instance().HasData(templateID))
            return (int)ItemType.ITEM_MATERIAL;
        if (StaticPotion.Instance().HasData(templateID))
            return (int)ItemType.ITEM_MEDICINE;
        if (StaticHero.Instance().HasData(templateID))
            return (int)ItemType.ITEM_HERO;
        if (StaticFashion.Instance().HasData(templateID))
            return (int)ItemType.ITEM_FASHION;
        if (StaticTreasure.Instance().HasData(templateID))
            return (int)ItemType.ITEM_TREASURE;
        return (int)ItemType.ITEM_NORMAL;
    }
}
