/// <summary>
/// Award row for a rank range, holding up to three sets of type, item id and num.
/// </summary>
public struct stJiejiAwardItem
{
	public int rank_min;
	public int rank_max;
	public int type1;
	public int itemid1;
	public int num1;
	public int type2;
	public int itemid2;
	public int num2;
	public int type3;
	public int itemid3;
	public int num3;
}
