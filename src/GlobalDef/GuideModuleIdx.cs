namespace GlobalDef
{
    /// <summary>
    /// 引导模块的名字和模块的id对应
    /// </summary>
	enum GuideModuleIdx
	{
		/// <summary>
		/// MAX is 20, but three members follow it with 21 to 23, so MAX does not bound the list.
		/// </summary>
		FIRST_GUIDE_SCENE = 0,//首次进入游戏
		FIRST_GUIDE_SCENE_1,//首次进入游戏1 进入关卡选择层
		TALK_1, //交互文字对话
		FREE_TAKE_CARD,//免费摇卡
		SET_NEW_GENERAL_FIGHT,//上阵新摇的战将
		ENTER_FIRST_DUNGEN,//进入首个关卡引导
		TALK_2,
		SKILL_LEARN,//技能学习引导
		ENTER_SECOND_DUNGEN,//进入小关卡二
		TALK_4,
		EQUIPMENT_LEVEL_UP,//装备强化
		ENTER_THIRD_DUNGEN,
		ENTER_TACK_CARD3,//引导进入三次摇卡
		SET_NEW_GENERAL_FIGHT_2,//再次上阵新摇的战将
		SET_NEW_GENERAL_LEVELUP,//引导战将升级
		ENTER_SEVENTH_DUNGEN,
		TALK_5,
		ENTER_TACK_CARD2,
		ENTER_YUAN_ZHENG,//进入元征
		ENTER_EIGHTH_DUNGEN,
		MAX,
		ENTER_HERO_LEVELUP,
		SKILL_LEAR_2,//技能学习引导2
		EQUIPMENT_NEW_WEAPON,//新武器引导
	}
}
