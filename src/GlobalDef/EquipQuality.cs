/*
 * Equipment quality tiers numbered 1 to 8 in declared order, each with a Chinese Description
 * label; 0 is not a member, so the default value matches no tier.
 */
using System.ComponentModel;
using UnityEngine;

namespace GlobalDef
{
	public enum EquipQuality
	{
        [Description("普通")]
        Q_NORMAL = 1,
        [Description("优秀")]
        Q_EXCELLENCE = 2,
        [Description("精良")]
        Q_EXCELLENT = 3,
        [Description("史诗")]
        Q_EPIC = 4,
        [Description("传说")]
        Q_STORY = 5,
        [Description("不朽")]
        Q_IMMORTAL = 6,
        [Description("神器")]
        Q_ARTIFACT = 7,
        [Description("逆天")]
        Q_GOD = 8
	}
}
