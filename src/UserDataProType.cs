// UserDataDef.UserProName 的下标
public static class UserDataProType
{
	public const int LevelGift = (int)GlobalDef.UserPro.PRO_GIFT_BAG;
}
