/*
 * Shows the PVE victory panel in two ways. After a played dungeon, ShowPanel grants any first-pass
 * award, lights one star per finished achievement and shows the rewards. It also saves the
 * dungeon's stars and unlock, updates statistics counters, and advances the guide when one is
 * running. ShowByClearLevel instead builds one cached copy of the panel from a prefab, attaches it
 * to a UI camera, and fills the shared giftManager with table maximums plus random diamond and
 * equipment rolls.
 */
using System;
using UnityEngine;

public class UIPVEFinishWin : UIBattleFinishPanel
{
	public UIButton replayBtn;

	public UIButton backToMainScene;

	public UISprite[] sprsStar;

	public UIPlayTween[] twnsStar;

	public TweenPosition twnGold;

	public TweenPosition twnDiamong;

	/// <summary>
	/// Created by the first ShowByClearLevel call and reused on later calls.
	/// </summary>
	private static UIPVEFinishWin pnlForMenu;

	public override void ShowPanel()
	{
		SafeGameObject.SetActiveSafe(base.gameObject, true);
		DungeonDataManager.instance.bCurDungeonWin = true;
		bool isFirstPass = false;
		DungeonData staticData = DungeonDataManager.GetStaticData(LevelData.curDungeonId);
		// A stored star count of zero marks a first pass; it is read before SetDungeonStar runs
		// further down.
		if (staticData.star == 0)
		{
			isFirstPass = true;
		}
		// GiveFirstPassAward repeats the zero-star check, so it also has to run before the stars
		// are saved.
		this.GiveFirstPassAward();
		this.ShowStar();
		this.ShowGift(LevelData.GetCurLevelEXP(LevelAchievemCtrl.instance.GetFinishedCount()), DungeonItem.GetData(LevelData.curDungeonId).giftMoney);
		AndroidScript.instance.onMissionCompleted(LevelData.curDungeonId.ToString());
		DailyTaskDataManager.instance.DoDailyTask(1, 1);
		if (MonoInstancePool.getInstance<GuideLocalData>(true, null).curGuideModule != 0)
		{
			DungeonDataManager.instance.SetDungeonStar(LevelData.curDungeonId, LevelAchievemCtrl.instance.GetCurrentFinishCount());
			DungeonDataManager.instance.UnlockDungeon(LevelData.curDungeonId);
			DungeonDataManager.instance.saveData();
		}
		if (!DungeonDataManager.instance.IsCurDungeonSpecial())
		{
			DataStatistics.instance.AddRecord("completeMission", 1, false);
		}
		DataStatistics.instance.AddRecord("specificMission_" + DungeonDataManager.GetStaticData(LevelData.curDungeonId).myType, 1, false);
		if (DungeonDataManager.instance.IsCurDungeonSpecial())
		{
			if (isFirstPass)
			{
				DataStatistics.instance.AddRecord("FinishSpecialDungeon", 1, false);
			}
			int specialTotalStar = DungeonDataManager.instance.GetSpecialTotalStar();
			DataStatistics.instance.SetRecord("GetStarSpecialDungeon", specialTotalStar, false, false);
		}
		if (DungeonDataManager.instance.IsCurDungeonHard())
		{
			if (isFirstPass)
			{
				DataStatistics.instance.AddRecord("FinishHellDungeon", 1, false);
			}
			int hardTotalStar = DungeonDataManager.instance.GetHardTotalStar();
			DataStatistics.instance.SetRecord("Get_3Star_HellDungeon", hardTotalStar, false, false);
		}
		DataStatistics.instance.SaveLocalData();
		// In the guide, replay is hidden and the guide's current event moves on to its next step.
		if (MonoInstancePool.getInstance<GuideLocalData>(true, null).curGuideModule == 0 || MonoInstancePool.getInstance<GuideLocalData>(true, null).isInGuideGame())
		{
			if (this.replayBtn != null)
			{
				SafeGameObject.SetActiveSafe(this.replayBtn.gameObject, false);
			}
			GuideManager guideManager = UnityEngine.Object.FindObjectOfType(typeof(GuideManager)) as GuideManager;
			if (guideManager != null)
			{
				GuiModuleBase curEvent = guideManager.getCurEvent();
				if (curEvent != null)
				{
					curEvent.next();
				}
			}
		}
		// A first pass of dungeon 360006 sets startSecondGuide, and the guide data is saved at
		// once.
		if (isFirstPass && LevelData.curDungeonId == 360006)
		{
			MonoInstancePool.getInstance<GuideLocalData>(true, null).startSecondGuide = true;
			MonoInstancePool.getInstance<GuideLocalData>(true, null).saveData();
		}
	}

	private void ShowByCL(int levelID)
	{
		SafeGameObject.SetActiveSafe(base.gameObject, true);
		this.SetDropByCL(levelID);
		this.ShowGift(LevelData.GetLevelExp(levelID, 3), DungeonItem.GetData(levelID).giftMoney);
		DailyTaskDataManager.instance.DoDailyTask(1, 1);
		DataStatistics.instance.AddRecord("specificMission_" + DungeonDataManager.GetStaticData(LevelData.curDungeonId).myType, 1, false);
	}

	private void SetDropByCL(int levelid)
	{
		int i = 0;
		// Rewards here come from the max_ columns of the dungeon table for levelid, not from the
		// battle just played.
		UIBattleFinishPanel.giftManager.InitMax();
		int exp = StaticDungeon.Instance().getInt(levelid, "max_exp");
		UIBattleFinishPanel.giftManager.AddExp(exp, true);
		int gold = StaticDungeon.Instance().getInt(levelid, "max_drop1");
		UIBattleFinishPanel.giftManager.AddGold(gold, true);
		int diamond = StaticDungeon.Instance().getInt(levelid, "max_drop2");
		float jewelOdds = StaticDungeon.Instance().getFloat(levelid, "jewel_odds");
		// The seed is the whole number of seconds since startup, so two calls in the same second
		// roll the same value.
		global::UnityEngine.Random.seed = (int)global::UnityEngine.Time.time;
		float jewelRoll = global::UnityEngine.Random.Range(0f, 1f);
		// The max_drop2 diamond amount is granted whole or not at all: with jewel_odds 0.25, a
		// roll of 0.1 grants it and a roll of 0.4 does not.
		if (jewelRoll < jewelOdds)
		{
			UIBattleFinishPanel.giftManager.AddDiamond(diamond, true);
		}
		int materialCount = StaticDungeon.Instance().getInt(levelid, "max_drop5");
		int materialId = StaticDungeon.Instance().getInt(levelid, "item1_id");
		UIBattleFinishPanel.giftManager.AddMeterial(materialId, materialCount);
		int equipmentCount = StaticDungeon.Instance().getInt(levelid, "max_drop3");
		if (equipmentCount > 0)
		{
			int dropId = StaticDungeon.Instance().getInt(levelid, "drop_id");
			if (dropId > 0)
			{
				DropStruct dropStruct = new DropStruct();
				float speedyOdds = StaticDungeon.Instance().getFloat(levelid, "speedy_odds");
				// Each of the max_drop3 attempts rolls against speedy_odds and, on success, adds
				// one item from the drop_id table; the attempt number shifts the seed, so attempts
				// rolled in the same second differ.
				for (i = 0; i < equipmentCount; i++)
				{
					global::UnityEngine.Random.seed = (int)global::UnityEngine.Time.time + i + 1;
					float equipmentRoll = global::UnityEngine.Random.Range(0f, 1f);
					if (equipmentRoll < speedyOdds)
					{
						DropItem item = dropStruct.GetItem(dropId);
						int itemId = item.RockItem();
						UIBattleFinishPanel.giftManager.AddEquipment(itemId, 1);
					}
				}
			}
		}
	}

	public static void ShowByClearLevel(int levelId)
	{
		if (!UIPVEFinishWin.pnlForMenu)
		{
			GameObject original = Resources.Load("Prefab/UI/V2.9/pnl_PVEFinishWin") as GameObject;
			GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
			UIPVEFinishWin.pnlForMenu = gameObject.GetComponent<UIPVEFinishWin>();
			UICamera uICamera = null;
			// In the Game and LoadingBar scenes, the camera under the object tagged UICameraGame
			// is preferred. Otherwise, or if that search finds nothing, the first UICamera found
			// in the scene is used.
			if (string.Compare(global::UnityEngine.Application.loadedLevelName, "Game") == 0 || string.Compare(global::UnityEngine.Application.loadedLevelName, "LoadingBar") == 0)
			{
				GameObject gameObject2 = GameObject.FindGameObjectWithTag("UICameraGame");
				if (gameObject2 != null)
				{
					uICamera = gameObject2.GetComponentInChildren<UICamera>();
				}
			}
			if (uICamera == null)
			{
				uICamera = (UnityEngine.Object.FindObjectOfType(typeof(UICamera)) as UICamera);
			}
			// Zero local position and unit scale place the panel at the camera's origin at its
			// prefab size.
			UIPVEFinishWin.pnlForMenu.transform.parent = uICamera.transform;
			UIPVEFinishWin.pnlForMenu.transform.localPosition = Vector3.zero;
			UIPVEFinishWin.pnlForMenu.transform.localScale = Vector3.one;
		}
		UIPVEFinishWin.pnlForMenu.ShowByCL(levelId);
	}

	public void CloseByMenu()
	{
		SafeGameObject.SetActiveSafe(base.gameObject, false);
	}

	private void ShowStar()
	{
		int finishedCount = LevelAchievemCtrl.instance.GetFinishedCount();
		// Each finished achievement uses one star sprite and one tween, so sprsStar and twnsStar
		// need at least that many entries.
		for (int i = 0; i < finishedCount; i++)
		{
			this.sprsStar[i].enabled = true;
			this.twnsStar[i].Play(true);
		}
	}

	protected override void ShowGift(int extraExp, int extraGold)
	{
		base.ShowGift(extraExp, extraGold);
		// When the diamond entry is hidden, the gold tween's target becomes the local origin
		// instead of its configured position.
		bool activeSelf = base.goDiamond.activeSelf;
		if (this.twnGold)
		{
			if (!activeSelf)
			{
				this.twnGold.to = Vector3.zero;
			}
			this.twnGold.PlayForward();
		}
		if (this.twnDiamong)
		{
			this.twnDiamong.PlayForward();
		}
	}

	protected override void AddTweenToItem()
	{
		// Sets this panel's start delay and tween time before delegating to the base method.
		this.startDelay = 0.64f;
		this.twnTime = 0.24f;
		base.AddTweenToItem();
	}

	private void GiveFirstPassAward()
	{
		DungeonData staticData = DungeonDataManager.GetStaticData(LevelData.curDungeonId);
		// Only a dungeon with zero stored stars gets the award, and nothing is added when the
		// table returns null.
		if (staticData.star == 0)
		{
			FirstPassAward firstPassAward = DungeonDataManager.GetFirstPassAward(LevelData.curDungeonId);
			if (firstPassAward == null)
			{
				return;
			}
			LevelDataManager.instance.AddFirstPassAward(firstPassAward);
		}
	}
}
