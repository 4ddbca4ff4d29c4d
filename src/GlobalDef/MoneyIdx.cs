namespace GlobalDef
{
	/// <summary>
	/// Money types as ints, for UserData.getMoney/subMoney.
	/// </summary>
	public static class MoneyIdx
	{
		public const int GOLD_COIN = (int)MoneyType.MONEY_GOLD;
		public const int DIAMOND = (int)MoneyType.MONEY_DIAMOND;
		public const int PVP_MONEY = (int)MoneyType.MONEY_AREAN;
	}
}
