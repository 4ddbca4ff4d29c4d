/*
 * Shows the plunder win panel. The plundered gold, gems and material count are added to the shared
 * giftManager before ShowGift runs.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class UIPlunderWin : UIBattleFinishPanel
{
	public override void ShowPanel()
	{
		SafeGameObject.SetActiveSafe(base.gameObject, true);
		UIBattleFinishPanel.giftManager.firstGold += PVPManager.instance.plunderGold;
		UIBattleFinishPanel.giftManager.firstDiamond += PVPManager.instance.plunderGem;
		UIBattleFinishPanel.giftManager.AddMeterial(510004, PVPManager.instance.plunderEquipMat);
		this.ShowGift(LevelData.GetCurLevelExp(), 0);
	}
}
