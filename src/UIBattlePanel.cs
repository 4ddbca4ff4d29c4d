/*
 * Drives the battle HUD. InitUI binds the hero and general character widgets to the player objects
 * and shows the panel. ShowGameEnd marks the battle finished, opens the win or lose panel, and
 * updates guide progress and the window to show next. Once isFinished is set, BtnPause and
 * BtnContinue stop forwarding to UIBattleManager, while WaitForSkill and SkillFinished raise
 * waitCDEvent and cdFinishEvent for any subscribers.
 */
using UnityEngine;

public class UIBattlePanel : MonoBehaviour
{
	
	public delegate void CDEvent();

	[SerializeField]
	protected UIBattleCharacter uiHero;
	[SerializeField]
	protected UIBattleCharacter uiGeneral;
	[SerializeField]
	protected UIBattleFinishPanel pnlFinishWin;
	[SerializeField]
	protected UIBattleFinishPanel pnlFinishLose;
	/// <summary>
	/// Set only by ShowGameEnd and never cleared here, so pause and continue stay blocked for the
	/// rest of this panel's life.
	/// </summary>
	protected bool isFinished;
	bool isInGame = true;

	#region behaviour event
	
	public event CDEvent waitCDEvent;
	public event CDEvent cdFinishEvent;
	#endregion

	#region properties
	
	protected  MyPlayer m_player
	{
		get{ return ObjectManager.myPlayer; }
	}
	#endregion

	#region methods
	
	
	public virtual void InitUI()
	{
		if (uiHero) 
		{
			uiHero.Init (ObjectManager.myPlayer);
		}

		if (uiGeneral) 
		{
			uiGeneral.Init (ObjectManager.myGeneral);
		}

        SafeGameObject.SetActiveSafe(gameObject, true);
	}

	public virtual void ShowGameEnd( bool isWin )
	{
		isFinished = true;
		// A dungeon whose stored star count is still 0 counts as a first clear.
		bool firstPass = false;
		DungeonData tmpDun = DungeonDataManager.GetStaticData(LevelData.curDungeonId);
		if(tmpDun.star==0)
		{
			firstPass = true;
		}
		if(LevelData.curDungeonId==360005&&firstPass)
		{
			MonoInstancePool.getInstance<GuideLocalData>().resetEquip();
		}
		if (isWin)
			pnlFinishWin.ShowPanel ();
		else
			pnlFinishLose.ShowPanel ();
		// Read before any setFinish call, so the module 19 check below uses the module that was
		// active when the battle ended, while the module 1 check reads the live value.
		int guideModule = MonoInstancePool.getInstance<GuideLocalData>().curGuideModule;
		if (isWin && MonoInstancePool.getInstance<GuideLocalData>().isInGuideGame() )
		            {
            MonoInstancePool.getInstance<GuideLocalData>().setFinish(guideModule);
			if(MonoInstancePool.getInstance<GuideLocalData>().curGuideModule == 1)
			{
				MonoInstancePool.getInstance<GuideLocalData>().setFinish(5);
			}
			MonoInstancePool.getInstance<GuideLocalData>().saveData();
		}
		// Runs on a win or a loss, marks the module finished, then sets the current module and
		// step to -1 before saving.
		if(guideModule==19)
		{
			MonoInstancePool.getInstance<GuideLocalData>().setFinish(guideModule);
			MonoInstancePool.getInstance<GuideLocalData>().curGuideModule = -1;
			MonoInstancePool.getInstance<GuideLocalData>().curGuideModuleStep = -1;
			MonoInstancePool.getInstance<GuideLocalData>().saveData();
		}
		if(LevelData.curDungeonId==399101)
		{
			if(LevelData.levelType==GlobalDef.LevelType.Arena)
			{
				UserData.instance.needShowWindow = GlobalDef.UIState.UI_PVP_LEVELUP;
			}
			else
			{
				UserData.instance.needShowWindow = GlobalDef.UIState.UI_PLUNDER;
			}
			// Only written when the rank data instance is present.
			if(PVPRankData._instance)
				PVPRankData._instance.isWin = isWin;
		}
	}

	#region Event 
	
	public void WaitForSkill()
	{
		if (waitCDEvent != null) 
		{
			waitCDEvent();
		}
	}

	public void SkillFinished()
	{
		if (cdFinishEvent != null) 
		{
			cdFinishEvent();
		}
	}

	public virtual void BtnPause()
	{
		if (isFinished)
			return;
		UIBattleManager.instance.BtnPause ();
	}

	public virtual void BtnContinue()
	{
		if (isFinished)
			return;
		UIBattleManager.instance.BtnContinue ();
	
	}


	protected virtual void OnApplicationPause()
	{
	
	}

	protected virtual void OnApplicationFocus()
	{
	}
	#endregion
	
	#endregion
}
