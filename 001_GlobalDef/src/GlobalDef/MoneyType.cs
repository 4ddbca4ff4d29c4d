namespace GlobalDef
{
    public enum MoneyType
	{
		/// <summary>
		/// MONEY_NONE is 0; STAMINA is 7.
		/// </summary>
		MONEY_NONE = 0,
		MONEY_GOLD = 1,//金币
		MONEY_DIAMOND = 2,//钻石
		MONEY_AREAN = 3,//竞技场
		MONEY_GUILD = 4,//工会贡献
		MONEY_TOWER= 5,//宝塔历练
		MONEY_JIEJI=6,//宝塔历练
        STAMINA=7,//体力
	}
}
