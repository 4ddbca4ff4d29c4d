using UnityEngine;

/// <summary>
/// Root of the battle UI: starts the panel, pause/continue, the revive offer and the finish panels.
/// </summary>
public class UIBattleManager : MonoBehaviour
{
	private static UIBattleManager mInstance;
	/// <summary>
	/// Looked up in the scene when asked for before Awake has run.
	/// </summary>
	public static UIBattleManager instance
	{
		get
		{
			if (mInstance == null)
				mInstance = FindObjectOfType(typeof(UIBattleManager)) as UIBattleManager;
			return mInstance;
		}
	}

	public UIBattlePVEPanel pnlPVE;
	public UIBattlePVPPanel pnlPVP;
	public UIBattleRevive pnlRevive;
	public GameObject pnlPause;
	public UIBattleGestureIcon gestureIcon;
	public Transform GuideComboTrans;
	public Transform GuideSPSlider;
	// 钻石复活价格
	public int reviveCost = 20;

	/// <summary>
	/// PVP mode uses pnlPVP and every other mode uses pnlPVE.
	/// </summary>
	private UIBattlePanel curPanel
	{
		get { return LevelData.IsPVPMode ? (UIBattlePanel)pnlPVP : pnlPVE; }
	}

	void Awake()
	{
		mInstance = this;
		// 复活与暂停面板开场隐藏，复活倒计时只在打开后走
		if (pnlRevive)
			SafeGameObject.SetActiveSafe(pnlRevive.gameObject, false);
		if (pnlPause)
			SafeGameObject.SetActiveSafe(pnlPause, false);
	}

	void OnDestroy()
	{
		if (mInstance == this)
			mInstance = null;
	}

	public void GameStart()
	{
		SafeGameObject.SetActiveSafe(pnlPVE.gameObject, !LevelData.IsPVPMode);
		SafeGameObject.SetActiveSafe(pnlPVP.gameObject, LevelData.IsPVPMode);
		curPanel.InitUI();
	}

	public void ShowGameEnd(bool isWin)
	{
		if (pnlRevive)
			SafeGameObject.SetActiveSafe(pnlRevive.gameObject, false);
		curPanel.ShowGameEnd(isWin);
	}

	public void BtnPause()
	{
		GameCtrl.Pause();
		if (pnlPause)
			SafeGameObject.SetActiveSafe(pnlPause, true);
	}

	public void BtnContinue()
	{
		if (pnlPause)
			SafeGameObject.SetActiveSafe(pnlPause, false);
		GameCtrl.Continue();
	}

	public void ShowTipRevive()
	{
		// 复活提示期间战斗暂停（同 BtnPause），复活或放弃时继续
		if (pnlRevive && !LevelData.IsPVPMode)
		{
			GameCtrl.Pause();
			pnlRevive.Show(reviveCost);
		}
		else
			CancelRevive();
	}

	public void CancelRevive()
	{
		if (pnlRevive)
			SafeGameObject.SetActiveSafe(pnlRevive.gameObject, false);
		// Resumes only if the game is paused. The PVP path gives up without having paused.
		if (GameCtrl.isPause)
			GameCtrl.Continue();
		LevelFlowCtrl.instance.PlayerGiveUp();
	}

	public void ReviveForDiamond()
	{
		// With too few diamonds the revive panel stays open and the game stays paused, so the
		// player can still give up.
		if (UserData.instance.getMoney((int)GlobalDef.MoneyType.MONEY_DIAMOND) < reviveCost)
		{
			UITipManager.instance.ShowMoneyNotEnough("Tip_NoDiamond", GlobalDef.MoneyType.MONEY_DIAMOND);
			UIBattleRevive.CallBack();
			return;
		}
		// Diamonds are paid before the panel closes and the player revives.
		UserData.instance.subMoney(GlobalDef.MoneyType.MONEY_DIAMOND, reviveCost);
		SafeGameObject.SetActiveSafe(pnlRevive.gameObject, false);
		UIBattleRevive.CallBackRevive();
		GameCtrl.Continue();
		ObjectManager.myPlayer.OnRevive();
	}
}
