// 旧的存档键名，值同 UserPro(UserDataDef.UserProName 的下标)
public enum PRO_NAME
{
	/// <summary>
	/// Values follow UserPro, so reordering UserPro moves these keys along with it.
	/// </summary>
	TIRED_DARE_BOUGHT = (int)GlobalDef.UserPro.PRO_CORNUCOPIA_DAILY_BOUGHT,
	PVP_SHOP_LIST = (int)GlobalDef.UserPro.PRO_PVP_SHOP_DATA,
	PVP_SHOP_TIME = (int)GlobalDef.UserPro.PRO_PVP_SHOP_TIME,
	PVP_REFRESH_COUNT = (int)GlobalDef.UserPro.PRO_PVP_SHOP_REFRESH_COUNT,
	PLUNDER_DAILY_COUNT = (int)GlobalDef.UserPro.PRO_PLUNDER_DAILY_COUNT,
}
