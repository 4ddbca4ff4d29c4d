// 远征奖励类型的旧名，值同 FortressAward.AwardType
public static class FortressAwardType
{
	/// <summary>
	/// Same value as AwardType.Diamond (6), so a SOUL award runs the diamond case.
	/// </summary>
	public const int SOUL = (int)FortressAward.AwardType.Diamond;
}
