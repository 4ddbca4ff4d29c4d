// 金币购买信息
public class GoldInfo
{
}
