/*
 * Shows the PVP loss panel with half the win rewards and, after a timeout, a hero HP comparison
 * line.
 */
using UnityEngine;

public class UIPVPFinishLose : UIBattleFinishPanel
{
	[SerializeField]
	private UILabel labHPTip;

	public override void ShowPanel()
	{
		SafeGameObject.SetActiveSafe(base.gameObject, true);
		int creditPoint = (int)StaticGlobal_parameter.Instance().GetParam(850077);
		// This is integer division, so 25 gives 12; experience and gold below are halved the same
		// way.
		creditPoint /= 2;
		this.ShowCreditPoint(creditPoint);
		this.ShowGift(LevelData.GetCurLevelExp() / 2, DungeonItem.GetData(LevelData.curDungeonId).giftMoney / 2);
		DataStatistics.instance.AddRecord("LosePVP", 1, true);
		if (this.labHPTip)
		{
			// The HP line appears only when the fight ran out of time; otherwise it is hidden.
			if (LevelFlowCtrl.instance.isTimeOver)
			{
				int myHeroHPPert = LevelFlowCtrl.instance.myHeroHPPert;
				int enemyHeroHPPert = LevelFlowCtrl.instance.enemyHeroHPPert;
				string text = TextDataManager.GetText("BATTLE_UI_PVP_HP_COMPARE_LESS", null, TextDataManager.LANGUAGE.DEFAULT);
				this.labHPTip.text = string.Format(text, myHeroHPPert, enemyHeroHPPert);
				this.labHPTip.enabled = true;
			}
			else
			{
				this.labHPTip.enabled = false;
			}
		}
	}

	protected override void AddTweenToItem()
	{
		this.startDelay = 0.95f;
		this.twnTime = 0.24f;
		base.AddTweenToItem();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
