/// <summary>
/// Endless tower progress.
/// </summary>
public static class EndLessCtrl
{
	// GM：直接设置已到达的层数
	public static void GoToStep(int step)
	{
		EndLessManager.instance.SetStatisticsData(0, 0, 0f, 0, step - EndLessManager.stepByLevel);
	}
}
