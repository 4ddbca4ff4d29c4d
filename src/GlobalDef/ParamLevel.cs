namespace GlobalDef
{
	/// <summary>
	/// Server choice of HttpMsgHandler.SetParamLevel.
	/// </summary>
	public enum ParamLevel
	{
		PAID_OTHER = 0,
		PAID_LOCAL_TEST_WY = 1,
		PAID_LOCAL_TEST_ZF = 2,
		PAID_OFFLINE = 3,
	}
}
