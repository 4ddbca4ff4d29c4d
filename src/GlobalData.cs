/*
 * Holds the game's process-wide settings in one static class: start-up switches, feature toggles,
 * UI prefab names, store product IDs, table IDs and tuning numbers. Most members are plain static
 * fields or constants. Several switches are computed from fields declared above them when the
 * class is first initialized, so they copy those values once and ignore later assignments. The two
 * methods at the end do separate jobs: one appends to an in-memory daily refresh log only while
 * its print flag is set, and one range-checks a hero property enum before asking GlobalFunc for
 * its display name.
 */
using UnityEngine;

public static class GlobalData
{
	/// <summary>
	/// A const is copied into every caller at compile time, so code built against an older value
	/// keeps that value until it is recompiled.
	/// </summary>
	public const string version = "2.14.0";
	
	#region 环境控制开关

	/// <summary>
	/// Only the value 1 is tested here, inside bUseGA; any other value, including the default 0,
	/// leaves that condition true.
	/// </summary>
	public static int closeDebug = 0;	// 控制是否开启debug日志信息的开关
	public static bool bOverseas = true;  // 国内外版本差异
    /// <summary>
    /// Evaluated once, during static initialization, from the fields above it. With bOverseas =
    /// true and closeDebug = 0, !true is false, so bUseGA starts false. Changing bOverseas or
    /// closeDebug later does not recompute it.
    /// </summary>
    public static bool bUseGA = (!bOverseas && (closeDebug != 1)); //是否使用GA进行数据采集(国内版关闭debug模式后使用)
    public static bool bUseRemoteLog = false;
    public static bool bAppQuit = false;		// 退出游戏的开关，ios审核标记
	public static bool bEnterGame = false;		// ios申请IAP使用
	public static bool bEnterPVEBattle = false;
	public static bool bLoadRecordSuccess = false;		// 文件id序列化反序列化标志
	public static bool bBanshu = false;		// 是否是版署，版署屏蔽支付拉起界面
    public static bool bEnableNetwork = false;

	#endregion



	// 声音相关
	public const int  closeSound = 0;					// 声音消息的声音id

	/// <summary>
	/// 用来标记用户是否有过 升级礼包、周卡等首充享礼
	/// </summary>
	public const bool bHasFirstPassAward = true;	

	/// <summary>
	/// 处理女神相关屏蔽问题
	/// </summary>
	public static bool bNoFemale = true;
	/// <summary>
	/// 一键后台开关
	/// </summary>
	public static bool bAutoGift = true;
	/// <summary>
	/// 账号系统开关
	/// </summary>
	public static bool bUseAccountCheck = true;
    /// <summary>
    /// 特定渠道版本使用
    /// </summary>
    public static bool bFenrenexJJSGZ = true;
    /// <summary>
    /// 用来控制是否仅使用最低价格
    /// </summary>
    public static bool bUsePriceMin = false;

    /// <summary>
    /// Gates AddDailyRefreshLog; while false, appended text is dropped.
    /// </summary>
    public static bool bPrintDailyRefreshLog = false;
    /// <summary>
    /// Starts empty and grows only through AddDailyRefreshLog; nothing in this class clears it.
    /// </summary>
    public static string dailyRefreshLog = string.Empty;

	// 装备图标名称
	public const string equipment_green_arrow = "herosys_08";
	public const string equipment_blue_arrow = "herosys_07";
	public const string equipment_yellow_arrow = "herosys_08_0";
	public const string equipment_red_down_arrow = "herosys_09_0";

    #region 客服联系相关

    /// <summary>
    /// These contact values are mutable statics rather than constants, so code elsewhere can
    /// replace them at runtime.
    /// </summary>
    public static string CUSTOMER_SERVICE_TELEPHONE = "4000000000";
    public static string CUSTOMER_SERVICE_EMAIL = "gm@service.example";
    public static string CUSTOMER_SERVICE_OVERSEA_EMAIL = "cs-en@service.example";

    #endregion
	
	/// <summary>
	/// The main scene starts in UI_NORMAL with sub-state 0 until other code assigns new values.
	/// </summary>
	public static GlobalDef.UIState mainSceneState = GlobalDef.UIState.UI_NORMAL;
	public static int mainSceneSubState = 0;

	// 摇杆的状态
	public const int START_MOVE = 0;
	/// <summary>
	/// Joystick phases are plain ints 0, 1 and 2 rather than an enum, so nothing stops other
	/// integers from being passed where a phase is expected.
	/// </summary>
	public const int MOVEING = 1;
	public const int ENG_MOVE = 2;

    public const int MAX_USE_SKILL = 7;				// 技能列表最大的格子数
	public const int MAX_HERO_SKILL = 4;			// 勇武的主动技
	public const int MAX_UI_SKILL_NUM = 3;			// 界面上除了m_Skill2btn 之外的按键个数
	
	public const int MAX_HERO = 3;					// 出战属性最大的武将个数

	public const float SEND_HEARTBEAT_TIME = 5.0f;	// 发送心跳的间隔时间
	/// <summary>
	/// Numerically equal to three SEND_HEARTBEAT_TIME intervals (3 × 5.0 = 15); it is an int while
	/// the interval is a float.
	/// </summary>
	public const int MAX_DISCONNECT_TIME = 15;

	/// <summary>
	/// Example: a configured chance of 2500 divided by PROBABILITY_MAX gives 0.25. The field is a
	/// mutable static, not a const.
	/// </summary>
	public static int PROBABILITY_MAX = 10000;		// 策划配置中概率用万分比的单位，和程序的浮点型数据要做一次运算，
													// 除以10000即可

	public static int GENERAL_NUM_MAX = 30;			// 武将个数最大值，负责显示18寸机器上武将列表的个数
	
	// pvp和pve战斗中模型的放大比例
	public const float IN_PVP_MODEL_SIZE = 1.25f;
    /// <summary>
    /// PVE models are scaled less than PVP models (1.1 against 1.25).
    /// </summary>
    public const float IN_PVE_MODEL_SIZE = 1.1f;


	public const int MAX_HERO_HAVE_FATE_NUM = 4;		// 最大的武将英雄羁绊数量
	
	// 图片缩放
	public const float STANDARD_WIDTH = 1280.0f;
	/// <summary>
	/// The reference resolution is 16:9; for example, a 1920-pixel-wide screen is 1920 / 1280 = 1.5
	/// times STANDARD_WIDTH.
	/// </summary>
	public const float STANDARD_HEIGHT = 720.0f;

    /// <summary>
    /// Starts at HIGH; screenQualitySwitch further down is a separate flag that starts false.
    /// </summary>
    public static GlobalDef.SCREEN_QUALITY screenQuality = GlobalDef.SCREEN_QUALITY.HIGH;		// 画面品质选择
	
	// 检测字符是否为空
	public const string NAMEISNULL = "请输入账号";
	public const string PASSWORDISNULL = "请输入密码";
	public const string CONFIRMPASSWORDISNULL = "请确认密码";
	// 两次输入密码不一致
	public const string PASSWORDOINCONFORMITY = "密码不一致，请重新输入";

	// 使用新行为模式
	public const bool USE_NEW_STEP_AI = true;
	
	public const int TEAM_ACTOR_ID_MALE = 850116;
	public const int TEAM_ACTOR_ID_FEMALE = 850117;

	/// <summary>
	/// 31 display names in enum order. The //6, //10 and //16 markers count from 1, so the sixth
	/// name sits at index 5.
	/// </summary>
	public static string[] NewHeroPropertyName =
	{
		"攻击",
		"防御",
		"体力",
		"气力",
		"体力值回复速度",
		"气力值回复速度",			//6
		"体力值吸收",
		"经验值增加系数",
		"道具效果系数",
		"灵魂石消耗系数",		//10
		"灵魂石吸收率",
		"焰属性系数",
		"冰属性系数",
		"暗属性系数",
		"雷属性系数",
		"技能攻击力系数",		//16
		"命中",
		"忍耐",
        "暴击",
        "闪避",
        "攻击成长率",
        "防御成长率",
        "体力值成长率",
        "奔跑速度",
        "走路速度",
        "攻击速度",
		"AI数据",
		"金币获取",
        "命中回复",
        "格挡率",
        "霸体盾"
	};

    /// <summary>
    /// A one-element array whose only slot starts false; valid indexes are 0 only.
    /// </summary>
    public static bool[] GlobalConfig = new bool[1];

    /// <summary>
    /// The flags start at 1 &lt;&lt; 1, so they are distinct powers of two from 2 to 64 and can be
    /// OR-ed into one int. For example, funcSkill | funcPVP gives 2 + 32 = 34, and a bitwise AND
    /// with either flag recovers it.
    /// </summary>
    public const int funcSkill = (1 << 1);
    public const int funcEquip = (1 << 2);
    public const int funcDaily = (1 << 3);
    public const int funcWuJin = (1 << 4) ;
    public const int funcPVP = (1 << 5);
    public const int funcArcade = (1 << 6);


	#region 2014.3.2 运营引导相关

	// 之前的教学剧情有如下几个
	// startStory, newGameStart, newGameEnd, dungen1 dungen2 dungen3 
	// guideStage

	/// <summary>
	/// CG播放
	/// </summary>
	public const int GUIDE_FIRST_SCENE = 900300;

// 游戏进来的第一个剧情，对白，两个网络请求，一个打怪界面教学
	public const int GUIDE_FIRST_SCENE_1 = 900300;

// 对白结束进入造将模块（对白，一个造将界面教学，拍影视剧情）
	public const int GUIDE_FREE_TAKE_CARD = 900301;

// 拍摄结束进入第一个副本开始教学
	public const int GUIDE_ENTER_FIRST_DUNGEN = 900302;


	// 开始有技能天赋教学（对白2个，2个教学）
	public const int GUIDE_SKILL_LEARN = 900303;

	// 技能学完了进入第二个副本
	public const int GUIDE_ENTER_SECOND_DUNGEN = 900304;

	// 第二个副本精英怪出现对白
	// 2个精灵流程（装备界面的一个界面级，一个关卡）
	public const int GUIDE_EQUIPMENT_LEVEL_UP = 900305;

	//第二个副本开始的时候武将阵容
	public const int GUIDE_SETGENERAL_FIGHT = 900306;

	// 进入第三个副本
	public const int GUIDE_ENTER_THIRD_DUNGEN = 900307;


	// 进入第四个副本 -- 大明最后的城
	public const int GUIDE_SKILL_LEARN_2 = 900308;

	// USE_SKILL1 -- USE _SKILL2
	public const int GUIDE_ENTER_FOURTH_DUNGEN = 900309;

	// 第四个副本结束装备新武器的时候
	public const int GUIDE_EQUIP_NEW_WEAPON = 900310;

	// 第五个副本
	public const int GUIDE_ENTER_FIFTH_DUNGEN = 900311;

	// 第五个副本结束对白
	public const int GUIDE_FREE_TAKE_CARD_2 = 900312;

	// 出现女神
	public const int GUIDE_SET_GENERAL_FIGHT_2 = 900313;

	// 进入第六个副本
	public const int GUIDE_ENTER_SIXTH_DUNGEN = 900311 ;

	// 武将培养教学，应该在第六个副本中，现在集成在里面了。
	public const int GUIDE_ENTER_HERO_LEVELUP = 900311;

	// 第六个副本结束
	public const int GUIDE_FREE_TAKE_CARD_3 = 900312;

	// 魅惑CG结束进入第七个副本
	public const int GUIDE_ENTER_SEVENTH_DUNGEN = 900311 ;

	// 元征教学
	public const int GUIDE_YUAN_ZHENG = 900311;

	// 第一个普通难度关卡id
	public const int FIRST_DUNGEON_ID = 360001;

	// 普通难度第100关dungeonID
	public const int END_DUNGEON_ID = 360100;

	//普通难度第220关dungeonID
	public const int 	END_SPECIAL_DUNGEON_ID = 360220;

	// 真正的最后一个dungeon id
	public const int BEFORE_END_DUNGEON_ID = 360099;

	// 引导战斗ID
	public const int GUIDE_DUNGEON_ID = 399101;

	//无尽难度的dungeon库中要求的起点ID
	public const int ENDLESS_DUNGEON_ID = 399001;

	// 引导模块名称
	public static string[] GuideModuleName =
	{
		"guideStage",
		"guideStage_1",
		"talk_1",
		"guideGeneral",
		"guideBarracks",
		"firstStage",
		"talk_2",
		"guideSkill",
		"secondStage",
		"talk_4",
		"guideEquip",
		"thirdStage",
		"guideGeneral_2",
		"guideBarracks_2",
		"guideBarracksLevelUp",
		"seventhStage",
		"talk_5",
		"guideGeneral_3",
		"yuanzheng",
		"eighthStage",
		"guideskill2",
		"equipNewEquip",
		"heroLevelUp"
	};

	#endregion

	#region 账号系统与功能开关

	public static string GAME_ID = "wlss2";
	public static bool isLogin = false;
	public static bool isRegister = false;
	public static bool isSaveData = false;
	public static bool isUnlock = false;
	public static bool showAccountSystem = true;
	public static int showRegisterOrLogin = 0;
	public static bool accountSwitch = false;
	public static bool readHttpAccountSwitch = false;

	/// <summary>
	/// Per-feature toggles with their starting values; being mutable statics, other code can flip
	/// them at runtime.
	/// </summary>
	public static bool saveEnabled = false;
	public static bool mailEnabled = false;
	public static bool achievementEnabled = true;
	public static bool shopEnabled = true;
	public static bool signEnabled = false;
	public static bool activityEnabled = false;
	public static bool dailyTaskEnabled = true;
	public static bool rankEnabled = false;
	public static bool skillEnabled = true;
	public static bool equipEnabled = true;
	public static bool junyingEnabled = true;
	public static bool yuanzhengEnabled = true;
	public static bool takeCardEnabled = true;
	public static bool tujianEnabled = true;
	public static bool endlessEnabled = true;
	public static bool pvpEnabled = false;
	public static bool levelGiftEnabled = true;
	public static bool vipEnabled = true;
	/// <summary>
	/// Copied from bNoFemale at initialization: bNoFemale starts true, so this starts false, and
	/// later changes to bNoFemale do not reach it.
	/// </summary>
	public static bool godGeneralEnabled = !bNoFemale;
	public static bool fashionEnabled = false;
	public static bool noticeEnabled = false;
	/// <summary>
	/// Same one-time copy as godGeneralEnabled, so it also starts false.
	/// </summary>
	public static bool firstChargeEnabled = !bNoFemale;
	public static bool diamondGrowEnabled = true;
	public static bool diamondCardEnabled = true;
	public static bool arcadeEnabled = false;
	public static bool plunderEnabled = false;
	/// <summary>
	/// These four flags copy bOverseas once at initialization, so they all start true.
	/// </summary>
	public static bool battleBlood = bOverseas;
	public static bool battleDeadBody = bOverseas;
	public static bool lotteryCtrl = bOverseas;
	public static bool clearLevel = bOverseas;
	/// <summary>
	/// Holds the same text as PREFAB_ACCOUNT but is a separate mutable field; changing one does not
	/// change the other.
	/// </summary>
	public static string rulesParent = "Account";

	public static bool soundSwitch = true;
	public static bool backgroundSoundSwitch = true;
	public static bool screenQualitySwitch = false;

	#endregion
	
	#region  ui面板的名称，用于创建和销毁

	// UI面板名称
	public const string PREFAB_ACCOUNT = "Account";	// 游戏内账号系统
	public const string PREFAB_ACCOUNT_LOGIN = "AccountLogin";
	public const string PREFAB_ACCOUNT_UNLOCK = "AccountUnlock";
	public const string PREFAB_ACCOUNT_RULES = "AccountRules";
	public const string PREFAB_UI_SHOP = "ShopPanel2";

	#endregion

	#region 功能解锁

	/// <summary>
	/// Unlock rules mix two keys. Yuanzheng, daily, endless, special and hard dungeons use dungeon
	/// IDs, while PVP and arcade use player levels. The tips are strings, and the daily and endless
	/// tips share "8". FUNC_DAILY_UNLOCK_ID equals FIRST_DUNGEON_ID, and
	/// FUNC_HARD_DUNGEON_UNLOCK_ID equals END_SPECIAL_DUNGEON_ID.
	/// </summary>
	public const string FUNC_YUANZHENG_UNLOCK_TIP = "7";
	public const int FUNC_YUANZHENG_UNLOCK_ID = 360007;
	public const string FUNC_DAILY_UNLOCK_TIP = "8";
	public const int FUNC_DAILY_UNLOCK_ID = 360001;
	public const string FUNC_ENDLESS_UNLOCK_TIP = "8";
	public const int FUNC_ENDLESS_UNLOCK_ID = 360008;
	public const string FUNC_PVP_UNLOCK_TIP = "10";
	public const int FUNC_PVP_UNLOCK_LEVEL = 10;
	public const int FUNC_SPECIAL_DUNGEON_UNLOCK_ID = 360020;
	public const int FUNC_ARCADE_UNLOCK_LEVEL = 12;
	public const int FUNC_HARD_DUNGEON_UNLOCK_ID = 360220;

	#endregion

	#region 打怪动作相关

	// 存放在怪物身上的动画，所以如果在同一帧里被多次播放，应该只播一次。
	public const int MONSTER_GRABED_ANIM_POOL_COUNT = 7;

	public const string MONSTER_GRABED_ANIM_NAME_1 = "begrabed";
	public const string MONSTER_GRABED_ANIM_NAME_2 = "bethrust";
	public const string MONSTER_GRABED_ANIM_NAME_3 = "bekicked";
	public const string MONSTER_GRABED_ANIM_NAME_4 = "getup";

	#endregion

    #region 商店相关
    
    /// <summary>
    /// 17 store product IDs. Each ends with either IOS_IAP_SUFFIX or IOS_IAP_SUFFIX_SHORT, so
    /// matching them by suffix has to accept both forms.
    /// </summary>
    public static string[] IAP_SHOP_LIST = {
        "wlss_750_107350645",
        "wlss1073506457",
        "wlss_3600_1073506457",
        "wlss_7600_1073506457",
        "wlss_growup_1073506457",
        "wlss_ll_107350645",
        "wlss_lltz_107350645",
        "wlss_15500_1073506457",
        "wlss_30600_1073506457",
        "wlss_63600_1073506457",
        "wlss_118600_107350645",
        "wlss_prime_1073506457",
        "wlss_monthlycard_1073506457",
        "wlss_permanentcard_1073506457",
        "wlss_daily_1073506457",
        "wlss_weekly_1073506457",
        "wlss_dragon_1073506457",
    };

    public const int BATTLE_REVIVE_COST_MONEY = 2;
    public const int MAX_VIP_LEVEL = 8;

    /// <summary>
    /// 注意！！！在shop2.bytes 表中
    /// 充值点、计费点为1装载充值充值点
    /// 计费点为2装载计费点
    /// 计费点为3装载计费点和激活的动画点
    /// 道具id为1装载充值点
    /// 可以购买复购商品的装载计费点和充值点
    /// 不可复购的装载计费点
    /// </summary>
    public const string IOS_IAP_SUFFIX = "1073506457";
    /// <summary>
    /// This is IOS_IAP_SUFFIX minus its final character.
    /// </summary>
    public const string IOS_IAP_SUFFIX_SHORT = "107350645";
    public const string IOS_FREE_IAP_SUFFIX = "1118324864";
    /// <summary>
    /// Identical to IOS_FREE_IAP_SUFFIX, so comparing a suffix by value cannot tell these two
    /// channels apart.
    /// </summary>
    public const string IOS_FENRENEX_JJSGZ_IAP_SUFFIX = "1118324864";
    public const string IOS_FENRENEX_DJSSWSB_IAP_SUFFIX = "fenrenex";
    public const string DIAMOND_GROW_GIFT_BAG_ICON = "shop_43_6";
    
	#endregion

	#region 技能领导施放攻击力收到加成
	public const int SKILL_ID_ZHOUYU_XUANDENG = 440402;//周瑜 玄瞪技能ID
    public const int SKILL_ID_ZHOUYU_DANMU = 440403;//周瑜 弹幕技能ID
    /// <summary>
    /// BATTLE_REVIVE_COST_DIAMOND below has exactly this many entries (2), one per revive.
    /// </summary>
    public const int BATTLE_REVIVE_COUNT_MAX = 2; // 战斗复活的最大循环次数
    public const int DAILY_DOWNLOAD_USERDATA_MAX = 1;   // 1次
    public const int LUOSHENSHUI_EXP_ADD_BASE = 1000;  //洛神水额外增加的经验点数
    public const int STRENGTHEN_HP_EXCHANGE_ATTRIBUTE = 850139;
    /// <summary>
    /// Indexed by revive number: index 0 costs 200 and index 1 costs 500. An index of 2 or more
    /// would throw IndexOutOfRangeException.
    /// </summary>
    public static int[] BATTLE_REVIVE_COST_DIAMOND = new int[] { 200, 500 };//战斗复活所需的钻石(第一次200,第二次500)

    public static bool bLoginEnterGame = false;//是否登录进入主界面

    #endregion

    #region 元征

    /// <summary>
    /// Three IDs, the same length as FUNCTION_MEDICINE_DAILY_DROP_MAX_ID and
    /// FUNCTION_MEDICINE_LOTTERY_PROBABILITY, so index i lines up across the three arrays.
    /// </summary>
    public static int[] FUNCTION_MEDICINE_ID = new int[]{ 550006, 550007, 550008 };
    public static int DAILY_DIAMOND_DROP_MAX_ID = 850098;//元征 钻石每日最大掉落取表
    public static int[] FUNCTION_MEDICINE_DAILY_DROP_MAX_ID = new int[]{
        850102, //元征 体力药水每日最大掉落取表                                                         
        850103, //元征 气力药水每日最大掉落取表                                      
        850104  //元征 万能药水每日最大掉落取表
    };

    public static int[] FUNCTION_EXP_MEDICINE_ID = new int[]{ 550010 };//元征 经验药水
    /// <summary>
    /// The entries sum to 3333 + 3333 + 3334 = 10000, exactly PROBABILITY_MAX. The last entry takes
    /// the leftover 1 so the three shares cover the whole range.
    /// </summary>
    public static int[] FUNCTION_MEDICINE_LOTTERY_PROBABILITY = new int[]{ 3333, 3333, 3334 };    // 药草抽奖概率,取表

    /// <summary>
    /// Unlike the array above, these sum to 250 + 250 + 1000 = 1500, not PROBABILITY_MAX.
    /// </summary>
    public static int[] MEDICINE_LOTTERY_DAILY_PROBABILITY = new int[]{ 250, 250, 1000 };

    #endregion

    #region 支付点ID（以及支付点变量）
    //VIP升级礼包ID
    public const string PAY_ID_LEVEL_GIFT_BAG = "150";
    //战斗复活接口ID
    public static readonly int PAY_ID_REVIVE = 147;
    //传说武器购买状态
    public static readonly int PAY_ID_LEGENDARY_WEAPON = 148;
    //传说装备购买状态
    public static readonly int PAY_ID_LEGENDARY_EQUIP = 149;
    //月卡PayID
    public static readonly int PAY_ID_MONTH_CARD = 151;
    //永久卡PayID
    public static readonly int PAY_ID_FOREVER_CARD = 152;
    //6元每日礼包ID
    public static readonly int PAY_ID_DAILY6_GIFT_BAG = 153;
    #endregion

    #region 充值点点渠道付费5190

    public static string SHOP_ITEM_CHANNELBILLING_LEVEL_GIFT = "wlsswz6"; //VIP升级礼包ID
    public static string SHOP_ITEM_CHANNELBILLING_BATTLE_REVIVE = "wlsswz8";//战斗复活接口
    public static string SHOP_ITEM_CHANNELBILLING_LEGENDARY_WEAPON = "wlsswz9";//传说武器购买状态
    public static string SHOP_ITEM_CHANNELBILLING_LEGENDARY_EQUIP = "wlsswz10";//传说装备购买状态
    public static string SHOP_ITEM_CHANNELBILLING_MANTH_CARD = "wlsswz23"; //月卡
    public static string SHOP_ITEM_CHANNELBILLING_FOREVER_CARD = "wlsswz28";//永久卡
    /// <summary>
    /// The overseas permanent-card code differs from SHOP_ITEM_CHANNELBILLING_FOREVER_CARD; the
    /// choice between them lies outside this class.
    /// </summary>
    public static string SHOP_ITEM_CHANNELBILLING_FOREVER_CARD_OVERSEA = "wlsswz24"; //永久卡(海外)
    public static string SHOP_ITEM_CHANNELBILLING_DAILY6_GIFT = "wlsswz101";//6元每日礼包
    public static string SHOP_ITEM_CHANNELBILLING_WEEKEND_GIFT = "wlsswz102";
    #endregion

    #region VIP图片
    //VIP图片 数字 _合图集（english）
    public static string[] VIP_NUMS = {
        "vip_num0", "vip_num1", "vip_num2", "vip_num3",
        "vip_num4", "vip_num5", "vip_num6", "vip_num7",
        "vip_num8", "vip_num9", "vip_num10"
    };

    /// <summary>
    /// Index 0 holds "none", so VIP level n reads index n; for example, level 1 reads "vip_12". The
    /// array has 11 entries, indexes 0 to 10.
    /// </summary>
    public static string[] VIP_NAME = {
        "none","vip_12", "vip_13", "vip_14","vip_15",
        "vip_16","vip_17","vip_18","vip_19","vip_20","vip_21"};
    #endregion

    #region 头像框
    //头像相关
    public static int HEAD_SETTING_DEFAULT_ICON_ID = 1;//头像设置,默认头像ID
    /// <summary>
    /// Default frame 6, rank-one frame 8 and frame 11 are separate frame IDs;
    /// HEAD_SETTING_DEFAULT_ICON_ID above belongs to the icon ID space instead.
    /// </summary>
    public static int HEAD_SETTING_DEFAULT_FRAME_ID = 6;//头像设置,默认头像框ID
    public static int HEAD_SETTING_RANK1_AWARD_FRAME_ID = 8;//头像设置 竞技场第一名赠送头像框ID
    public static int HEAD_SETTING_YOUXIXIAOZI_FRAME_ID = 11;//游戏小子头像框
	#endregion

	#region 时装
	public static int FASHION_ID_YOUXIXIAOZI = 2;//游戏小子时装
	#endregion

    #region 抽奖
    /// <summary>
    /// Daily caps per draw type: 25 for single draws and 100 for the other two.
    /// </summary>
    public static int LOTTERY_ONE_DAILY_COUNT_MAX = 25;
    public static int LOTTERY_SPECIAL_DAILY_COUNT_MAX = 100;
    public static int LOTTERY_EQUIPMENT_DAILY_COUNT_MAX = 100;
    #endregion

    #region 商店
    public static int SHOP_EQUIPMENT_DAILY_COUNT_MAX = 20;
    #endregion
    #region 皇室代言人 女神（大乔=示好，貂蝉=潜力，司马懿=忠诚，赵云=豪爽）
    //选择人物顺序ID表
    public static int[] UI_GOD_GENERAL_ID = { 100195, 100035, 100315, 100325, 100335 };

    /// <summary>
    /// These four are readonly fields rather than consts, so their values are read at runtime
    /// instead of being inlined. They match the first four entries of UI_GOD_GENERAL_ID in order;
    /// the fifth entry, 100335, has no named field.
    /// </summary>
    public static readonly int GOD_GENERAL_ID_SUNSHANGXIANG = 100195;
    public static readonly int GOD_GENERAL_ID_DIAOCHAN = 100035;
    public static readonly int GOD_GENERAL_ID_SIMAYI = 100315;
    public static readonly int GOD_GENERAL_ID_ZHAOYUN = 100325;
    #endregion

    /// <summary>
    /// 追加每日刷新日志
    /// </summary>
    public static void AddDailyRefreshLog(string _addStr)
    {
        // While the flag is false, the argument is discarded and the log is left unchanged.
        if (bPrintDailyRefreshLog)
        {
            // Each call builds a new string with a trailing newline. Starting from empty,
            // appending "a" and then "b" gives "a\nb\n". Each append copies the whole log, so the
            // cost grows with its length.
            dailyRefreshLog = dailyRefreshLog + _addStr + "\n";
        }
    }

    /// <summary>
    /// 获取武将属性的描述
    /// </summary>
    public static string GetDesc(GlobalDef.NewHeroProperty pro)
    {
        // Casting the enum to int gives its numeric value, which is used as an array position.
        int index = (int)pro;
        // Both ends are checked, because casting any int to the enum type can produce a value with
        // no named member, including a negative one.
        if (index >= GlobalFunc.GetNewHeroPropertyNameLen() || index < 0)
        {
            // Out-of-range input is logged and answered with an empty string rather than an
            // exception, so callers receive "" and must handle it themselves.
            Debug.LogError("index is out of array !" + pro.ToString());
            return string.Empty;
        }
        // Only indexes from 0 up to one less than the reported length reach this lookup.
        return GlobalFunc.GetNewHeroPropertyName(index);
    }
}
