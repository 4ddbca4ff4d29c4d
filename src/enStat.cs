//行为类型
public enum enStat
{
	/// <summary>
	/// States are grouped by numeric range: action 0 to 99, skill 50 to 80, control 100 to 199.
	/// </summary>
	STAT_NONE = -1,
	STAT_ACTION = 0,        //动作状态起始
	STAT_ACTION_IDLE,       //待机
	STAT_ACTION_MOVE,       //移动
	STAT_ACTION_ATK,        //攻击
	STAT_ACTION_DODGE,      //闪避
	STAT_ACTION_SPRINT,     //疾跑
	STAT_ACTION_SUPERSPRINT, //超级疾跑（落雷驱车）
	STAT_ACTION_BORN,       //出生
	STAT_ACTION_DEAD,       //死亡
	STAT_ACTION_HIT,        //受击
	STAT_ACTION_SHIELD,     //格挡
	STAT_ACTION_RUN_AWAY,   //远离
	STAT_ACTION_FOLLOW,     //跟随
    STAT_ACTION_CHARM,      // 魅惑
    STAT_ACTION_CHACKLES,   // 禁锢
	STAT_ACTION_AVATAR,   		//残影
	STAT_ACTION_REVIVE,     //复活
	STAT_ACTION_ANGER, 		//怒气
	STAT_ACTION_ATK_MOVE,	//攻击伴有位移的攻击
	STAT_ACTION_XULI_HIT,   //蓄力打断状态,只播前摇
    STAT_ACTION_COMMONANI,  // 通用动作
    STAT_ACTION_GRABATK,
    STAT_ACTION_DASHATTACK, //冲撞攻击
	STAT_ACTION_ZHAOYUNER_AVATAR,//专门给赵2的残影
    STAT_ACTION_GRABED,
    STAT_ACTION_WALK,       // 缓慢移动
    /// <summary>
    /// Implicit values run up to STAT_ACTION_DARKEN at 28; new action states must stay below 50.
    /// </summary>
    STAT_ACTION_SHOCK,       //雷电/眩晕
    STAT_ACTION_FREEZE,       //冰冻
    STAT_ACTION_DARKEN,       //暗晕
    /// <summary>
    /// Skill states count on from 50, so STAT_ACTION_GENERAL_CAST is 59 and must stay below 80.
    /// </summary>
    STAT_ACTION_SKILL = 50,         //技能状态起始
    
	STAT_ACTION_JUMP_SKILL,     //跳跃型技能 （甘2）
	STAT_ACTION_WHEEL_SKILL,	//车轮战型技能
	STAT_ACTION_ROLL_SKILL,		//翻滚型技能
	STAT_ACTION_SPURT_SKILL,	//冲刺型技能
	STAT_ACTION_ZHANGFEI2_SKILL,//什么鬼技能
	STAT_ACTION_LVBU3_SKILL,	//吕布3专用技能
	STAT_ACTION_DIANWEI3_SKILL, //典韦3专用
	STAT_ACTION_XULI_SKILL,     //蓄力技能
    STAT_ACTION_GENERAL_CAST, //总将詖主动释放技能

    STAT_ACTION_SKILL_MAX = 80,     //技能状态结束
    STAT_ACTION_MAX = 99,   //动作状态结束

    /// <summary>
    /// Control states are 101 to 103, inside the 100 to 199 band.
    /// </summary>
    STAT_CONTROL = 100,     //操作方式起始
    STAT_CONTROL_AI,        //AI控制
    STAT_CONTROL_USER,      //玩家手动控制
    STAT_CONTROL_CUTSCENES, //过场动画控制
    STAT_CONTROL_MAX = 199, //操作方式结束

    // 别名：其他文件给技能状态区间的起止用的名字
    STAT_ACTION_SKILL_0 = STAT_ACTION_SKILL,
    STAT_ACTION_SKILL_EX2 = STAT_ACTION_SKILL_MAX,
    STAT_ACTION_SKILL1_END = STAT_ACTION_SKILL,
    STAT_ACTION_SKILL2_END = STAT_ACTION_SKILL_MAX,
    STAT_ACTION_SP_BEGIN = STAT_ACTION_SKILL,
    STAT_ACTION_SP_END = STAT_ACTION_SKILL_MAX,
}
