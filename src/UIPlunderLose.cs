/*
 * Shows the plunder loss panel with half the level experience and no gold.
 */
using UnityEngine;

public class UIPlunderLose : UIBattleFinishPanel
{
	public override void ShowPanel()
	{
		SafeGameObject.SetActiveSafe(base.gameObject, true);
		this.ShowGift(LevelData.GetCurLevelExp() / 2, 0);
	}
}
