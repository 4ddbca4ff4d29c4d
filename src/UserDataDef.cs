/*
 * Lists the stored user property names and defines constants and small enums whose values are
 * taken from GlobalDef.UserPro members.
 */
using UnityEngine;

public static class UserDataDef 
{
    /// <summary>
    /// Names of persisted player properties, mixing lowercase names and PRO_ names. If entries are
    /// reached through GlobalDef.UserPro values, as the indices below are, inserting or removing a
    /// string shifts every later name relative to that enum, so the two must change together.
    /// </summary>
    public static string[] UserProName = new string[]{
		"hasdata",
		
		"gold", 
		"diamond", 
		"level", 
		"exp", 
		"vipLevel",
		"vipExp",
		"guid",
		"token",
		"userName",
		"passWord",
		
		"mainHero",
		"general_",	// 未转换成枚举，运行中拼接一次就好了
		"trainSkillLevel",
		
		//道具,材料, 未转换成枚举，运行中拼接一次就好了
		"medicine",
		"normal",
		"equipment",
		"material", 
		
		//一次抽取相关
		"normal_card_time",
		"special_card_time",
		"onefree_used_count",
		"onefree_timestamp",
		"onefree_time",
		"PRO_LOTTERY_DAILY_COUNT",	// 每日可抽取次数, 0: normal, 1 : special
		
		// 哪个角色选中
		"curFightGeneral",
		"hasNewGeneral",

		//任务数据
        "taskDatas",
        "expeditionTaskDatas",
        "taskTimeData",

		//成就
        "achievementData",
        "achievementData_new",
        "statisticData",
				
		//无尽
        "endless_highscore",
        "endless_monsterkills",
        "endless_bosskills",
        "endless_costtime",
        "endless_endlesscount",
        "endless_dayData",
		
		//技能, 未转换成枚举，运行中拼接一次就好了
		"allSkillData",		// "skill1" = 3, "skill2" = 0...
		"curUseSkill",		// "skill1"

		//声音设置
        "sound_volome",
		"back_ground_sound_volome",
		
		//副本
		"dungeon",			// 最大副本id
		"dungeon_last_id",	// 最后进行的副本
		"dungeon_star_award",	// 副本星星奖励

		"special_dungeon",	// 最大特殊副本id	      
		"special_dungeon_last_id",	// 最后进行的特殊副本
		"dungeon_first_show_special",	// 是否第一次打开特殊副本窗口

        "PRO_DUNGEON_FIRST_SHOW_HARD",	// 是否第一次显示困难本

        "PRO_DUNGEON_DAILY_COLLECTION",	//普通关卡和特殊关卡是否可收集

        //礼包
        "gift_bag",         //可领取零元礼包
        "shop_weapon",      //武器和神装

		//商店
		"shop_preferential_tip",		// 本地版本问题,和服务器最新打折版本比较, 产生小红点
		"shop_version_shortmsg",		// 服务器最新折扣版本
		"shop_version_preferential",	// 本地折扣版本
		"shop_data_shortmsg", 			// 服务器打折信息
		"shop_data_preferential",		// 本地打折信息
		"first_charge_for_diamond_double_award",		// 首次充值双倍钻石奖励，一次性
		"first_charge",		// 首次充值类型

		"PRO_SHOP_FIRST_CHARGE_AWARD_IDX", // 首充奖励领取索引，避免充值回调时候领取
        "shop_fashion",     //是否拥有时装
        "shop_pay_type",     //支付类型
        "gift_diamond_growth_level",    // 成长计划、，六元豪礼、豪华礼包

		"PRO_CORNUCOPIA_DAILY_BOUGHT",	// 每日限购是否可购买
		"PRO_6GIFT_DAILY_BOUGHT", // 6元礼包每日购买数量
		"PRO_SHOP_AUTO_GIFT",

		//无尽只是引导数据，不要赋值
		"pro_endLess_step",
		
		"pro_guide_data",		// 这4个值一连起来发送

		// 新手引导任务
        "task_daily_first",//每日首次任务
        "first_pay",

		// 候选将
		"lieut_card",
		"lieut_card_istip",
		
		// 突破角色:我的阵容，拥有英雄数量
		"hero_count",
		"convert_code",
		"growth_gift",
		"accountemail",		// 绑定账号的邮箱
		"exist_local_account",	// 绑定账号的时候，tips中玩家存储账号数据
		
		"app_version",	// 版本控制数据
		"buy_god_equip_1", // 购买的第1个神装数量
		"buy_god_equip_2", // 购买的第2个神装数量
		"buy_god_equip_3", // 购买的第3个神装数量
		"buy_god_equip_4", // 购买的第4个神装数量
      "func_use",//是否开启某些功能
		
		"lieutcard_redpoint",

		// 设置
		"PRO_SOUND_SWITCH",
		"PRO_BACKGROUND_SOUND_SWITCH",
		"PRO_SCREEN_QUALITY_SWITCH",

        // 用户统计相关数据
        "PRO_STATISTIC_VERSION",
        "PRO_STATISTIC_KEYS",

        //PVP 相关数据
        "pvp_shop_data",
        "pvp_shop_time",     
        "pvp_shop_refresh_count",
        "PRO_PVP_MONEY",        
        "PRO_PVP_FIGHT_TIMES",
        "PRO_PVP_BUY_COUNT",
		"PRO_PVP_RANK_1",

        // 装备三连
        "PRO_EQUIPMENT_SET_FIRST_DRAW",
        "PRO_EQUIPMENT_SET_DAILY_TRIPLE_ID",
        "PRO_EQUIPMENT_SET_DAILY_TRIPLE_TIME",
        "PRO_DAILY_TIME_STAMP",  // 每日零点
        "PRO_DAILY_DIAMOND_DROP_COUNT",  // 每日钻石掉落次数
        "PRO_DAILY_MEDICINE_DROP_COUNT",	// 每日神药抽取次数
        "PRO_DAILY_MEDICINE_LOTTERY_ID",	// 当前次数所需抽取神药的掉落组id
		
		// 活动
      	"PRO_ACTIVITY",

		"chargeNumber",
		"consumeNumber",
		"LotteryNumber",
		"SpecialLotteryNumber",
		"FirstChargeActivity",
		
		// 材料神药相关
		"PRO_HAVE_MEDICINE_NUM",
		"PRO_USED_MEDICINE_NUM",
		"PRO_HAVE_EXP_MEDICINE_NUM", // 神药主角经验
		
		// 购买物品
      	"PRO_DAILY_BOUGHT_SHOP_ITEM_NUM",

      	//装备增加更多的数据
		"PRO_EQUIPMENT_MOREDATA",
		"PRO_MAINHERO_EQUIPMENT_MOREDATA",

        //街机模式数据存储
        "ArcadeDatas",

        "PRO_JIEJI_MONEY", //结界碎片数量
        "PRO_JIEJI_FREE", //结界碎片免费倒数时间点 

        //体力数据
        "stamina",

        "head_icon_id",         //头像图标
        "head_frame_id",         //头像边框
		
		// 新用户数据，每日领取当前下载玩家数量上限, 游戏启动存储日期, 每日$10不充值玩家领取数量计数
		"PRO_USER_DATA_DAILY_DOWNLOAD_COUNT",

		// 竞技场	
		"PRO_PLUNDER_DAILY_COUNT",	// 掠夺的次数
		
		// 扫荡
		"PRO_CLEAR_LEVEL_COUNT",
		"PRO_CLEAR_LEVEL_INIT",

		// 广告count
		"PRO_ADS_DATA",
		
		//阵容模块储存
		"PRO_TREASURE",

		//强化
		"PRO_GENERAL_STRENGTHEN",

		//钻石卡数据储存
		"PRO_DIAMOND_CARD",
			
		"PRO_PAYCALLBACK",		
		"PRO_GIFTBAGTIME",
		"PRO_NEW_GUIDE_FLAG",
		"PRO_STAMINA_BOUGHT_COUNT",
     };

    // 以下都是 UserProName 的下标
    public const int _giftKeyPre = (int)GlobalDef.UserPro.PRO_GIFT_BAG;
    /// <summary>
    /// Casting an enum member to int is a constant expression, which is what allows these to be
    /// const; their values move whenever GlobalDef.UserPro is reordered.
    /// </summary>
    public const int _Fashion_list = (int)GlobalDef.UserPro.PRO_SHOP_FASHION;
    public const int _FirstChargeGiftAward = (int)GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE;
    /// <summary>
    /// Points at the first-charge award index entry, separate from the first-charge type taken just
    /// above.
    /// </summary>
    public const int _FirstChargeGiftCurAwardID = (int)GlobalDef.UserPro.PRO_SHOP_FIRST_CHARGE_AWARD_IDX;

    /// <summary>
    /// Aliases for achievement-related properties; ACHIEVEMENT_PROGRESS takes its value from
    /// PRO_STATISTIC_DATA rather than an achievement member.
    /// </summary>
    public enum PROPERTY_NAME
    {
        ACHIEVEMENT = (int)GlobalDef.UserPro.PRO_ACHIEVEMENT,
        ACHIEVEMENT_NEW = (int)GlobalDef.UserPro.PRO_ACHIEVEMENT_NEW,
        ACHIEVEMENT_PROGRESS = (int)GlobalDef.UserPro.PRO_STATISTIC_DATA,
    }

    public enum UserKey
    {
        /// <summary>
        /// Same value as _giftKeyPre, both taken from PRO_GIFT_BAG.
        /// </summary>
        activity1_v2__ = (int)GlobalDef.UserPro.PRO_GIFT_BAG,
    }

    /// <summary>
    /// Inside UserDataDef the bare name UserPro refers to this nested enum, which is why every
    /// member here spells out GlobalDef.UserPro in full.
    /// </summary>
    public enum UserPro
    {
        /// <summary>
        /// Takes its value from the background sound volume member.
        /// </summary>
        BACKGROUND_VOLOME = (int)GlobalDef.UserPro.PRO_BACK_GROUND_SOUND_VOLOME,
    }

    public enum DATA_KEY
    {
        /// <summary>
        /// Values come from PRO_GOD_EQUIP_1 and PRO_GOD_EQUIP_2 respectively.
        /// </summary>
        BUY_GOLD_E_1 = (int)GlobalDef.UserPro.PRO_GOD_EQUIP_1,
        BUY_GOLD_E_2 = (int)GlobalDef.UserPro.PRO_GOD_EQUIP_2,
    }
}
