namespace GlobalDef
{
	public enum ReconnectProcessType
	{
		/// <summary>
		/// RE_NEED is 0; RE_CONNECT is 3.
		/// </summary>
		RE_NEED=0,//需要登录
		RE_EXIT,//退出游戏
		RE_SENDMSG,//直接重发请求
		RE_CONNECT,//直接重新连接
	}
}
