namespace GlobalDef
{
    public enum TaskTargetType
    {
        /// <summary>
        /// Every value is explicit from 1 to 28, so reordering members does not change ids; new
        /// targets need a value of their own.
        /// </summary>
        T_DGBREAKER = 1,//副本终结者
        T_HEROGOT = 2,//我的兄弟
        T_KILLER = 3,//天生杀手
        T_LOOTER = 4,//天天掠夺
        T_DUELIST = 5,//诸侯
        T_GUIDCOUNT = 6,//计数型引导
        T_GUIDACT = 7,//行为引导
        T_EQUIPUP = 8,//装备制霸
        T_EQUIPMAKE = 9,	//装备制霸
        T_FRIBATTLE = 10,//手足
        T_NUMTOCASH = 11,//支配货币
        T_SKILLUP = 12,//技能高手
        T_DGMTS = 13,//pvp王者
        T_DGGOLD = 14,//拥兵自重
        T_DGEXP = 15,//身经百战
        T_DGENERGY = 16,//精力过剩
        T_DGBLOOD = 17,//我要补血
        T_SPELOGINCT = 18,//回归的感动
        T_SPELOGINLINE = 19,//连续充值
        T_FCHARGE = 20,//第一笔充值
        T_CHARGECT = 21,//周期性充值
        T_GOTITEM = 22,//持有物品
        T_GOTLV = 23,//角色等级
        T_GOTVIP = 24,//vip等级
        T_GOTSTAR = 25,//战将星级
        T_EXPLORWORLDBOSS = 26,//勇探BOSS
        T_EXPLORTOWER = 27,//无尽历练
        T_GOTSTAMINA = 28,//体力上限
    }
}
