/// <summary>
/// Payment kinds starting with None at 0; Count is 7, the number of members declared before it.
/// </summary>
public enum CostType
{
	None,
	Gold,
	Diamond,
	Money,
	Thirdparty,
	Alipay,
	Wechatpay,
	Count
}
