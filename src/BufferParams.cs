//buff状态参数: 百分比(0.3 = 30%)和固定值
public class BufferParams
{
	public float percent;
	public float num;

	/// <summary>
	/// getStateParam sums stacked buffs, so percent can go above 1.
	/// </summary>
	public BufferParams(float percent, float num)
	{
		this.percent = percent;
		this.num = num;
	}
}
