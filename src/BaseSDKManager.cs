using UnityEngine;

 /// <summary>
 /// Every hook is an empty virtual method; a payment SDK subclass overrides only the ones it uses,
 /// and calls to the others do nothing.
 /// </summary>
 public class BaseSDKManager
{
	
	public virtual void InitSDK()
	{
	}
	
	public virtual void initResult(int _resultCode)
	{
	}
	
	/// <summary>
	/// 游客登录
	/// </summary>
	public virtual void loginGuest()
	{
	}

	/// <summary>
	/// 登录
	/// </summary>
	public virtual void login()
	{
	}
	
	/// <summary>
	/// 登录检查
	/// </summary>
	public virtual void loginCheck(string msg)
	{
	}

	public virtual void SetPlayerInfo()
	{
		
	}
	
	/// <summary>
	/// 使用SDK支付功能进行支付
	/// </summary>
	/// <param name="_price">商品支付金额</param>
	/// <param name="_order">我们自己游戏内部生成的订单号。该字段可以直接填入宝付下单需要的attach字段</param>
	/// <param name="_name">商品名称 根据shopId从静态数据中获取</param>
	/// <param name="_iap">商品在应用商店的ID 从静态数据中获取</param>
	/// <param name="_roleName">用户的游戏内名称</param>
	public virtual void payOrder(float _price,string _order,string _name,string _iap,string _roleName)
	{
		
	}
}
