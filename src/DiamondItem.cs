// 钻石,没有自己的表数据
public class DiamondItem : BaseItem
{
}
