namespace GlobalDef
{
    public enum ActivityType
    {
        /// <summary>
        /// Implicit values run from 0; A_SHOW is 12. Inserting a member shifts every later id.
        /// </summary>
        A_CHARGE = 0,				//累充
        A_CONSUME,					//消费
        A_GIFT,						//礼包
        A_LOTTERY,					//限时抽卡
        A_EQUIP,					//冲级
        A_ASSISTANT,				//狂欢礼包--接收和赠送好友一起的id
        A_GROWUP_GIFT,                  //成长基金
        A_LOTTERY_DOUBLE,                  //双倍恩赐
        A_ENDLESS,                      //无尽鏖战
        A_EXPERIENCE,                   //武道试炼
        A_FIRST_CHARGE,                 //首次充值
        A_SPECIAL_LOTTERY,              //特别抽奖
        A_SHOW,                         //开服ొ阅
    }
}
