/*
 * Hero classes numbered 1 to 6, with the same numbers as LieutPropTarget's first six members;
 * every class except XiaoHD carries a Chinese Description label.
 */
using System.ComponentModel;

namespace GlobalDef
{
	public enum HeroType
	{
        XiaoHD = 1, // 小黑帝，新手引导类型
        [Description("刺客")]
		Assassin = 2,
        [Description("猛士")]
        BraveWarrior = 3,
        [Description("枪客")]
        Spear = 4,
        [Description("射手")]
        Archer = 5,
        [Description("谋士")]
        Adviser = 6,
	}
}
