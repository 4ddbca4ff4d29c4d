// 活动内容
public class Content
{
    // 奖励是否已领取
    public bool drawed;
}
