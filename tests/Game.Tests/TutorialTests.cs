using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("PlayerPrefs")]
public class TutorialTests
{
	// Boot on a fresh save folder and show the Menu, as the host does.
	static string Start()
	{
		string folder = Path.Combine(Path.GetTempPath(), "tutorial_" + Guid.NewGuid().ToString("N"));
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.Frame();
		PlayerLoop.DataFolder = folder;
		Program.Boot(false);
		Application.LoadLevel("Menu");
		PlayerLoop.Step(3);
		return folder;
	}

	static void Run(params string[] commands)
	{
		foreach (var line in commands)
		{
			PlayerLoop.Execute(line);
			PlayerLoop.Step(PlayerLoop.FramesPerCommand);
		}
	}

	[Fact]
	public void FirstRunBattleTellsItsStoryThenWaitsForTheGuideTap()
	{
		string folder = Start();
		Run("call LoginUI.EnterGame", "wait 3");
		Assert.Equal(0, MonoInstancePool.getInstance<GuideLocalData>().curGuideModule);
		Assert.Equal(1, GuideManager._instance.getCurEvent().curStep);
		Assert.Equal("story_820100_1", DialogManager.instance.pnlDialog.playLabel.label.text);

		Run("tap pnlDialog", "wait 1");
		Assert.False(DialogManager.instance.gameObject.activeSelf);
		Assert.Equal(2, GuideManager._instance.getCurEvent().curStep);
		Assert.True(GuideManager._instance.backGroundCollider.gameObject.activeSelf);
		Assert.False(MonoInstancePool.getInstance<GuideLocalData>().isFinished(0));
		Directory.Delete(folder, true);
	}

	[Fact]
	public void FirstWaveClearedBringsTheSecondWaveAndItsSkillLesson()
	{
		string folder = Start();
		Run("call LoginUI.EnterGame", "wait 3", "tap pnlDialog", "wait 6", "wait 6", "wait 6");
		var events = LevelFlowCtrl.instance.curConfig.events;
		Assert.False(events[0].trigger.collider.enabled);
		Assert.True(events[1].isInit);
		Assert.Equal(3, GuideManager._instance.getCurEvent().curStep);
		Assert.Equal(0f, Time.timeScale);

		// The tap on the skill button the guide points at goes on to the slow-motion step aimed at the wave's second monster.
		Run("call GuideManager.clickEventPlace", "wait 0.1");
		Assert.Equal(4, GuideManager._instance.getCurEvent().curStep);
		Assert.Equal(0.02f, Time.timeScale);
		Time.timeScale = 1;
		Directory.Delete(folder, true);
	}

	[Fact]
	public void MainCityTalkLessonPlaysThroughIsSavedAndTheCardLessonFollows()
	{
		string folder = Start();
		MonoInstancePool.getInstance<GuideLocalData>().setFinish(0);
		MonoInstancePool.getInstance<GuideLocalData>().saveData();
		Run("call LoginUI.EnterGame", "wait 2");
		Assert.Equal("DemoMainScene", Application.loadedLevelName);
		Assert.Equal(2, MonoInstancePool.getInstance<GuideLocalData>().curGuideModule);

		Run("tap pnlDialog", "wait 1");
		Assert.Equal(3, MonoInstancePool.getInstance<GuideLocalData>().curGuideModule);
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.DataFolder = folder;
		LocalData.instance().readData();
		Assert.True(MonoInstancePool.getInstance<GuideLocalData>().isFinished(2));
		Assert.False(MonoInstancePool.getInstance<GuideLocalData>().isFinished(3));
		Directory.Delete(folder, true);
	}
}
