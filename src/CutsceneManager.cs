using System;
using UnityEngine;

/// <summary>
/// The prologue's cutscenes: the first before the fight, the second when the prologue boss appears.
/// </summary>
public class CutsceneManager : MonoBehaviour
{
	public static CutsceneManager instance;
	public Action onFirstSceneEnd;
	public Action onSecondSceneStart;
	public Action onSecondSceneEnd;
	private Boss boss;
	private Character myPlayer;
	private bool bossEnableOnDead;

	void Awake()
	{
		instance = this;
	}

	public void SetBoss(Boss b)
	{
		boss = b;
	}

	public void SetMyPlayer(Character c)
	{
		myPlayer = c;
	}

	public void SetBossEnableOnDead(bool enable)
	{
		bossEnableOnDead = enable;
		if (enable && boss)
		{
			if (onSecondSceneStart != null)
				onSecondSceneStart();
			if (onSecondSceneEnd != null)
				onSecondSceneEnd();
		}
	}

	// 没有过场动画资源，直接结束
	public void PlayFirstCutscene()
	{
		if (onFirstSceneEnd != null)
			onFirstSceneEnd();
	}
}
