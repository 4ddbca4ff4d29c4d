using System;
using System.Collections.Generic;
using UnityEngine;
using GlobalDef;

/// <summary>
/// Runs a battle level: loads map and config, places the heroes, lets the config's flow events
/// (waves) arrive one after another and ends the game when they are all cleared or the hero dies.
/// </summary>
public class LevelFlowCtrl : MonoBehaviour
{
	public delegate void DelOnEnterFlowContinue(int index);
	public delegate void DelStep(int cur, int sum);
	public delegate void Timing(float time);
	public delegate void LevelInitFinished();

	private static LevelFlowCtrl mInstance;
	public static LevelFlowCtrl instance
	{
		get
		{
			if (mInstance == null)
				mInstance = FindObjectOfType(typeof(LevelFlowCtrl)) as LevelFlowCtrl;
			return mInstance;
		}
	}

	public LevelConfig curConfig;
	public LevelFlowContinue curFlowContinue;
	public LevelInitFinished delInit;
	public DelOnEnterFlowContinue eventOnEnterFlowContinue;
	public Timing eventPenaltyTimeForUI;
	public Action<int> eventRefreshAction;
	private DelStep eventStep;
	private DelStep eventStage;
	private DelStep eventKillBarrack;

	public bool canUseTimeScale = true;
	public bool isFinish;
	public bool isFinishByUI;
	public bool isTimeOver;
	public int myHeroHPPert = 100;
	public int enemyHeroHPPert = 100;
	// PVP 限时（秒）
	public float pvpTimeLimit = 90f;

	private int curIndex = -1;
	private bool isFighting;
	private float fightTime;
	private int barrackKills;

	void Awake()
	{
		mInstance = this;
	}

	void OnDestroy()
	{
		// Clears only its own reference, so a newer instance is not dropped.
		if (mInstance == this)
			mInstance = null;
	}

	void Start()
	{
		Init();
	}

	public void Init()
	{
		isFinish = false;
		isFinishByUI = false;
		isTimeOver = false;
		LevelDataManager.instance.InitMax();
		LoadLevelConfig.Init();
		curConfig = LoadLevelConfig.LoadConfig();
		curConfig.Init();
		SpawnHeroes();
		// Win and lose callbacks are registered before the fight can begin.
		GameCtrl.instance.ListenGameState(null, EventGameWin, EventGameLose);
		if (delInit != null)
			delInit();
		// 新手引导自己调 FightBegin
		if (MonoInstancePool.getInstance<GuideLocalData>().curGuideModule != 0)
			FightBegin();
	}

	void SpawnHeroes()
	{
		Vector3 pos = curConfig.playerPos.position;
		MyPlayer player = Spawn<MyPlayer>("Prefab/Player/MyPlayer", "MyPlayer");
		HeroData heroData = player.heroData;
		player.Init(new object[] { HeroRes(heroData), pos });
		HeroData generalData = MonoInstancePool.getInstance<HeroManager>().getGeneralHero();
		if (generalData != null && LevelData.levelType != LevelType.Arcade)
		{
			General general = Spawn<General>("Prefab/Player/MyGeneral", "MyGeneral");
			general.Init(new object[] { HeroRes(generalData), pos + Vector3.left, 2 });
		}
		if (LevelData.IsPVPMode)
		{
			Vector3 enemyPos = curConfig.enemyPlayerPos.position;
			OtherPlayer other = Spawn<OtherPlayer>("Prefab/Player/OtherPlayer", "OtherPlayer");
			ObjectManager.enemyPlayer = other;
			// 敌方一队
			other.teamIndex = 1;
			other.Init(new object[] { HeroRes(other.heroData), enemyPos });
			other.eventDead += EventEnemyHeroDead;
			if (PVPManager.instance.enemyGeneral != null)
			{
				General enemyGeneral = Spawn<General>("Prefab/Player/EnemyGeneral", "EnemyGeneral");
				ObjectManager.enemyGeneral = enemyGeneral;
				enemyGeneral.teamIndex = 1;
				enemyGeneral.Init(new object[] { HeroRes(PVPManager.instance.enemyGeneral), enemyPos + Vector3.right, 8 });
			}
		}
		player.eventDead += EventMyPlayerDead;
	}

	static T Spawn<T>(string path, string name) where T : Component
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(path));
		go.name = name;
		// The prefab must carry a T component, otherwise null is returned.
		return go.GetComponent<T>();
	}

	static string HeroRes(HeroData data)
	{
		return StaticHero.Instance().getStr(data.templateID, "resname");
	}

	public void FightBegin()
	{
		// Guards against a second call, since the guide flow starts the fight itself.
		if (isFighting)
			return;
		isFighting = true;
		fightTime = 0;
		GameCtrl.instance.GameStart();
		if (UIBattleManager.instance)
			UIBattleManager.instance.GameStart();
		// PVP has no wave events, so the enemy player is switched to AI control instead.
		if (!LevelData.IsPVPMode)
			NextFlow();
		else if (ObjectManager.enemyPlayer)
			ObjectManager.enemyPlayer.SetCurControlState(enStat.STAT_CONTROL_AI);
	}

	// 当前事件完成，进入下一个
	void NextFlow()
	{
		if (curFlowContinue)
			UISignLogout(curFlowContinue);
		// curIndex starts at -1, so the first call opens events[0]. Step listeners get curIndex ==
		// sum once every event is cleared.
		curIndex++;
		int sum = curConfig.events.Count;
		if (eventStep != null)
			eventStep(curIndex, sum);
		if (eventStage != null)
			eventStage(curIndex, sum);
		if (curIndex >= sum)
		{
			// With curFlowContinue cleared, a late finish report no longer matches.
			curFlowContinue = null;
			if (LevelData.levelType == LevelType.Endless && eventRefreshAction != null)
				eventRefreshAction(2);
			Finish(true);
			return;
		}
		curFlowContinue = curConfig.events[curIndex];
		curFlowContinue.Open(this);
		if (UISignCtrl.instance)
			UISignCtrl.instance.LoginFlowSign(curFlowContinue);
	}

	void UISignLogout(LevelFlowContinue lfc)
	{
		if (UISignCtrl.instance)
			UISignCtrl.instance.LogoutFlowSign(lfc);
	}

	// 玩家进入事件触发区
	public void OnEnterFlowContinue(LevelFlowContinue lfc)
	{
		if (eventOnEnterFlowContinue != null)
			eventOnEnterFlowContinue(curConfig.events.IndexOf(lfc));
	}

	public void OnFlowContinueFinished(LevelFlowContinue lfc)
	{
		// Only the open event can move the flow on. Finish reports from another event, or after
		// the game ended, are ignored.
		if (lfc == curFlowContinue && !isFinish)
			NextFlow();
	}

	public void OnBarrackDead(EnemyDoor door)
	{
		barrackKills++;
		if (eventKillBarrack != null)
			eventKillBarrack(barrackKills, barrackKills + BuildCtrl.instance.GetEnemyBuild().Count);
	}

	void Update()
	{
		if (!isFighting || isFinish)
			return;
		fightTime += Time.deltaTime;
		if (LevelData.IsPVPMode)
		{
			float left = pvpTimeLimit - fightTime;
			if (eventPenaltyTimeForUI != null)
				eventPenaltyTimeForUI(Mathf.Max(left, 0));
			// On timeout the side with the higher HP percent wins, and a tie counts as a win for
			// my side.
			if (left <= 0)
			{
				isTimeOver = true;
				myHeroHPPert = HpPert(ObjectManager.myPlayer);
				enemyHeroHPPert = HpPert(ObjectManager.enemyPlayer);
				Finish(myHeroHPPert >= enemyHeroHPPert);
			}
		}
	}

	static int HpPert(Character c)
	{
		if (c == null || c.IsDead())
			return 0;
		float max = c.m_data.getMaxPro((int)NewHeroProperty.PRO_HP);
		// The percent is rounded up, e.g. 333 of 1000 HP gives 34. A null or dead character, or a
		// max of 0, gives 0.
		return max > 0 ? Mathf.CeilToInt(c.m_data.getCurPro((int)NewHeroProperty.PRO_HP) * 100 / max) : 0;
	}

	// 敌方阵亡由 OtherPlayer 自己报胜 (GameWin)，这里只结束战斗
	void EventEnemyHeroDead(Character c)
	{
		isFinish = true;
		isFighting = false;
	}

	void EventMyPlayerDead(Character c)
	{
		// 复活界面处理：放弃复活才判负
		if (LevelData.IsPVPMode)
			Finish(false);
	}

	// 放弃复活 / 倒计时结束
	public void PlayerGiveUp()
	{
		Finish(false);
	}

	void Finish(bool isWin)
	{
		// Only the first call counts. isFinish also stops Update and any further NextFlow.
		if (isFinish)
			return;
		isFinish = true;
		isFighting = false;
		if (LevelData.levelType == LevelType.Endless)
			EndLessFinish();
		// 街机: 击杀数为分数，通过的波数为层数
		if (LevelData.levelType == LevelType.Arcade)
			ArcadeManager.instance.SetScore(EnemyCtrl.instance.enemyKills, curIndex, Game.myPlayer.reviveCount);
		if (isWin)
			GameCtrl.instance.GameWin(1f);
		else
			GameCtrl.instance.GameLose(1f);
	}

	// 无尽: 每通过一层给该层奖励(结算面板发放), 结算面板记下层数
	void EndLessFinish()
	{
		// Clamped to 0..event count, so a curIndex of -1 before any flow gives 0. With curIndex 3
		// and stepByLevel 10, awards 11, 12 and 13 are given.
		int step = Mathf.Max(0, Mathf.Min(curIndex, curConfig.events.Count));
		for (int i = 1; i <= step; i++)
			EndLessAwardManager.instance.GiveAward(i + EndLessManager.stepByLevel);
		GameObject go = (GameObject)Instantiate(GetPrefab.pnlEndLessFinish.gameObject);
		if (UIBattleManager.instance)
			go.transform.parent = UIBattleManager.instance.transform;
		go.GetComponent<UIEndLessFinish>().Show(step, fightTime);
	}

	void EventGameWin()
	{
		LevelData.isInGame = false;
		if (UIBattleManager.instance)
			UIBattleManager.instance.ShowGameEnd(true);
	}

	void EventGameLose()
	{
		LevelData.isInGame = false;
		if (UIBattleManager.instance)
			UIBattleManager.instance.ShowGameEnd(false);
	}

	public void LoginEventStep(DelStep del)
	{
		eventStep += del;
	}

	public void LoginEventStage(DelStep del)
	{
		eventStage += del;
	}

	public void LoginEventKillBarrack(DelStep del)
	{
		eventKillBarrack += del;
	}

	public List<Transform> GetConfigOtherPos()
	{
		return curConfig.otherPos;
	}

	public Transform GetEndLessGoPoint()
	{
		return curConfig.endLessGoPoint;
	}
}
