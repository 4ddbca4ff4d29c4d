/*
 * Shows the PVE loss panel with no extra experience or gold and records a dungeon loss.
 */
using UnityEngine;

public class UIPVEFinishLose : UIBattleFinishPanel
{
	public override void ShowPanel()
	{
		SafeGameObject.SetActiveSafe(base.gameObject, true);
		this.ShowGift(0, 0);
		DungeonDataManager.instance.AddDungeonLose();
	}
}
