namespace GlobalDef
{
	public enum SneerType
	{
		/// <summary>
		/// WAIT is 0; RANDSNEER is 3.
		/// </summary>
		WAIT=0,//无嘲讽
		SNEER,//嘲讽
		BESNEER,//被嘲讽
		RANDSNEER//随机
	}
}
