// 金币购买信息
public class GoldInfo
{
    public int price = 10;  // 一次的钻石价, 得到的金币按等级查 StaticMoney_buy (UserData.goldBoughtByOnce)
}
