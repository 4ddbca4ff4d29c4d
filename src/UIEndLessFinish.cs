using UnityEngine;

/// <summary>
/// Endless result panel: records the run's kills, time and step.
/// </summary>
public class UIEndLessFinish : MonoBehaviour
{
	public UILabel labStep;
	public UILabel labKills;

	public void Show(int step, float time)
	{
		int kills = EnemyCtrl.instance.enemyKills;
		// Taken before the run's best step raises stepByLevel.
		int endStep = step + EndLessManager.stepByLevel;
		EndLessManager.instance.SetStatisticsData(kills, EnemyCtrl.instance.bossKills, time, kills, step);
		UIEndLessCtrl.isOpenFinishedPnl = true;
		if (labStep)
			labStep.text = endStep.ToString();
		if (labKills)
			labKills.text = kills.ToString();
		SafeGameObject.SetActiveSafe(gameObject, true);
	}
}
