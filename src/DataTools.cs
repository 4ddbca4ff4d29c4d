/*
 * Thin wrappers over the pooled UserData balance: HasMoney checks that a cost fits within the
 * balance for a money type, and AddMoney forwards an amount along with a statistics key.
 */
using UnityEngine;
using static UDStatistics;

public static class DataTools
{
    public static bool HasMoney(GlobalDef.MoneyType tp, int value)
    {
        bool has = false;
        switch (tp)
        {
            default:
                has = value <= MonoInstancePool.getInstance<UserData>(true).getMoney((int)tp);
				break;
		}
		return has;
	}

	public static void AddMoney(GlobalDef.MoneyType tp, int value, UDStatistics.DataKey costType)
	{
		switch (tp)
		{
			default:
				MonoInstancePool.getInstance<UserData>(true).addMoney((int)tp, value, costType);
				break;
		}
	}
}
