namespace GlobalDef
{
	/// <summary>
	/// Reward types of the Vip table (type1..type4), numbered as ItemType.
	/// </summary>
	public enum VipEffectType
	{
		VIP_UNLOCK_TREASURE = (int)ItemType.ITEM_TREASURE,
	}
}
