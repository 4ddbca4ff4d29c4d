/*
 * Camps numbered from 1, each carrying a Chinese display name in a Description attribute.
 */
using System.ComponentModel;

namespace GlobalDef
{
	public enum CampType
	{
		[Description("魏")]
		Wei = 1,
		[Description("蜀")]
		Shu,
		[Description("吴")]
		Wu,
		[Description("群")]
		Qun,
		[Description("晋")]
		Jin,
	}
}
