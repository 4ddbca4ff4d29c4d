/*
 * Extends the battle panel for PVP fights. On init it binds the enemy hero and general displays.
 * Outside the arena it replaces the normal end screen with the plunder win or lose panel and
 * reports the result.
 */
using UnityEngine;

public class UIBattlePVPPanel : UIBattlePanel
{
	[SerializeField]
	private UIBattleCharacter uiEnemyHero;

	[SerializeField]
	private UIBattleCharacter uiEnemyGeneral;

	[SerializeField]
	private UIPlunderWin pnlPlunderWin;

	[SerializeField]
	private UIPlunderLose pnlPlunderLose;

	public override void InitUI()
	{
		base.InitUI();
		if (this.uiEnemyHero)
		{
			this.uiEnemyHero.Init(ObjectManager.enemyPlayer);
		}
		if (this.uiEnemyGeneral)
		{
			this.uiEnemyGeneral.Init(ObjectManager.enemyGeneral);
		}
	}

	public override void ShowGameEnd(bool isWin)
	{
		// Arena fights keep the base end-of-game flow unchanged.
		if (LevelData.levelType == GlobalDef.LevelType.Arena)
		{
			base.ShowGameEnd(isWin);
			return;
		}
		UserData.instance.needShowWindow = GlobalDef.UIState.UI_PLUNDER;
		if (isWin)
		{
			this.pnlPlunderWin.ShowPanel();
		}
		else
		{
			this.pnlPlunderLose.ShowPanel();
		}
		HttpMsgHandler.SendPlunderEnd(isWin);
	}

	protected override void OnApplicationPause()
	{
	}

	protected override void OnApplicationFocus()
	{
	}
}
