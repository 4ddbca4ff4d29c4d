/// <summary>
/// Starts at 1, so LevelGift is 2 and the default value 0 matches no member.
/// </summary>
public enum GiftBagType
{
	ItemBonus = 1,
	LevelGift,
}
