/// <summary>
/// Shop item kinds; None is -1, so Diamond at 0 is the default value.
/// </summary>
public enum ShopItemType
{
    None = -1,
    Diamond = 0,
    GiftBag,
    Gold,
    Weapon,
    Material,
    GodGeneral,
    Fashion,
    Treasure,
    Count,
}
