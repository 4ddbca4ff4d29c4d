// VIP 专属商品的类型(VIP 表 type 列)
public enum VipLimiteType
{
	VIP_PRODUCT_FASHION = (int)DefNotFinished.GAME_DropType.Fashion,
}
