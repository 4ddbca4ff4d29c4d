/*
 * Holds an item's icon, name, count and atlas group.
 */
using UnityEngine;

public struct SuccessItem
{
    public enum AtlasType
    {
        Default,
        Hero,
        MainCity,
        Equipment,
        RankUI,
        ENUI,
        HerorBigFace,
        dollar,
        /// <summary>
        /// normal is an alias of Default, both 0, which the constructor uses when no type is given.
        /// </summary>
        normal = Default,
    }
    public SuccessItem(string icon,string name, int count, AtlasType type = AtlasType.Default)
    {
        this.icon = icon;
        this.name = name;
        this.count = count;
        this.type = type;
    }
    public string icon;
    public string name;
    public int count;
    public AtlasType type;
}
