namespace GlobalDef
{
	/// <summary>
	/// Element of a hero equipment (Equipment type1); 0 is none.
	/// </summary>
	public enum PropertyType
	{
		Bing = 1,//冰
		Huo = 2,//火
		Lei = 3,//雷
		An = 4,//暗
	}
}
