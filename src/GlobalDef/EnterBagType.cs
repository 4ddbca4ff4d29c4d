/*
 * Ways of entering the bag, numbered 0 to 2 with E_MAINUI as the default.
 */
namespace GlobalDef
{
	public enum EnterBagType
    {
		E_MAINUI = 0,
		E_CHAT,//添加随机型装备
		E_CHANGE_FIGHTHERO,//换上战将
    }
}
