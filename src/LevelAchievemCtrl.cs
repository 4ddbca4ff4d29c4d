using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's three stars: cleared, hero never died, cleared within the time limit.
/// </summary>
public class LevelAchievemCtrl : MonoBehaviour
{
	private static LevelAchievemCtrl mInstance;
	public static LevelAchievemCtrl instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType(typeof(LevelAchievemCtrl)) as LevelAchievemCtrl;
				if (mInstance == null)
					mInstance = new GameObject("LevelAchievemCtrl").AddComponent<LevelAchievemCtrl>();
			}
			return mInstance;
		}
	}

	// 三星时限（秒）
	public float timeLimit = 180f;
	private float useTime;
	private bool isRunning;
	private bool isWin;
	private bool isNoDead = true;

	void Start()
	{
		GameCtrl.instance.ListenGameState(EventStart, EventWin, EventLose);
	}

	void EventStart()
	{
		isRunning = true;
		useTime = 0;
		MyPlayer player = ObjectManager.myPlayer;
		if (player)
			player.eventDead += c => isNoDead = false;
	}

	void EventWin()
	{
		isRunning = false;
		isWin = true;
	}

	void EventLose()
	{
		isRunning = false;
	}

	void Update()
	{
		// The clock runs only between the start event and a win or loss.
		if (isRunning)
			useTime += Time.deltaTime;
	}

	public List<bool> GetCurrentFinishCount()
	{
		// The order is cleared, no death, in time, and the last two also need a win. For example,
		// a win at 200 seconds with no death gives true, true, false, which is two stars.
		return new List<bool> { isWin, isWin && isNoDead, isWin && useTime <= timeLimit };
	}

	public int GetFinishedCount()
	{
		return GetCurrentFinishCount().FindAll(b => b).Count;
	}
}
