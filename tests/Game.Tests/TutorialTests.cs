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
		Time.timeScale = 1;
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
		Run("tap EnterGame", "wait 3");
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

	// Taps the ground at flow event i until its wave has come and is all dead (the monsters chase the player there).
	static void ClearWave(int i)
	{
		LevelFlowContinue ev = LevelFlowCtrl.instance.curConfig.events[i];
		for (int t = 0; t < 60 && !(ev.isInit && ev.enemies.TrueForAll(e => e.IsDead())); t++)
			Run("tap event_" + i, "wait 2");
		Assert.True(ev.enemies.TrueForAll(e => e.IsDead()));
	}

	[Fact]
	public void TutorialBattlePlaysItsLessonsWinsAndGoesToTheMainCity()
	{
		string folder = Start();
		Run("tap EnterGame", "wait 3");
		GuiModuleBase guide = GuideManager._instance.getCurEvent();
		// A tap shows the whole line if it is still typing, the next one ends the story.
		for (int t = 0; t < 5 && guide.curStep == 1; t++)
			Run("tap pnlDialog", "wait 1");
		var events = LevelFlowCtrl.instance.curConfig.events;
		Assert.Equal(2, guide.curStep);
		Assert.False(events[0].isInit);

		// The tap the guide asks for sends the player forward into the first wave.
		Run("tap backGroundCollider", "wait 2");
		Assert.True(events[0].isInit);
		ClearWave(0);
		Assert.Equal(2, guide.curStep);

		// The second wave: time stops on the skill lesson, the guided tap casts the skill in slow motion, a tap on the marked monster goes on.
		Run("tap event_1", "wait 3");
		Assert.Equal(3, guide.curStep);
		Assert.Equal(0f, Time.timeScale);
		Run("tap backGroundCollider", "wait 0.05");
		Assert.Equal(4, guide.curStep);
		Assert.Equal(0.02f, Time.timeScale);
		Assert.True(Game.myPlayer.IsSkilling);
		Run("tap " + events[1].enemies[1].name, "wait 0.5");
		Assert.Equal(5, guide.curStep);
		Assert.Equal(1f, Time.timeScale);

		// Waves 1-3 cleared, the prologue boss comes at wave 4: time stops, a tap on him dashes at him and plays the second story.
		for (int i = 1; i <= 3; i++)
			ClearWave(i);
		Run("tap event_4", "wait 3");
		Assert.Equal(6, guide.curStep);
		Enemy boss = events[4].enemies[0];
		Assert.Equal(340200, boss.m_TemplateID);
		for (int t = 0; t < 5 && guide.curStep == 6; t++)
			Run("tap " + boss.name, "wait 1");
		for (int t = 0; t < 5 && guide.curStep == 6; t++)
			Run("tap pnlDialog", "wait 1");
		Assert.Equal(7, guide.curStep);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(MonoInstancePool.getInstance<GuideLocalData>().isFinished(0));

		// A double tap dodges: the dodge lesson (7, 8 goes by itself), then the second dodge (9).
		for (int t = 0; t < 5 && guide.curStep < 10; t++)
			Run("tap ground", "tap ground", "wait 3");
		Assert.Equal(10, guide.curStep);

		// The boss and the last waves; the win window moves the guide on, its back button leaves.
		for (int i = 4; i < events.Count; i++)
			ClearWave(i);
		Run("wait 2");
		Assert.Equal(11, guide.curStep);
		Run("tap backToMainScene", "wait 3");
		Assert.Equal("DemoMainScene", Application.loadedLevelName);
		MonoInstancePool.ResetAllInstance();
		PlayerLoop.DataFolder = folder;
		LocalData.instance().readData();
		Assert.True(MonoInstancePool.getInstance<GuideLocalData>().isFinished(0));
		Directory.Delete(folder, true);
	}

	[Fact]
	public void MainCityTalkLessonPlaysThroughIsSavedAndTheCardLessonFollows()
	{
		string folder = Start();
		MonoInstancePool.getInstance<GuideLocalData>().setFinish(0);
		MonoInstancePool.getInstance<GuideLocalData>().saveData();
		Run("tap EnterGame", "wait 2");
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

	// Taps where the guide points, n times.
	static void Guided(int n)
	{
		for (int t = 0; t < n; t++)
			Run("tap backGroundCollider", "wait 2");
	}

	[Fact]
	public void MainCityGuidesDrawTheGuideGeneralSetItToFightAndOpenTheMap()
	{
		string folder = Start();
		var local = MonoInstancePool.getInstance<GuideLocalData>();
		local.setFinish(0);
		local.setFinish(2);
		local.saveData();
		Run("tap EnterGame", "wait 3");
		Assert.Equal(3, local.curGuideModule);

		// Cards: guided taps open the lottery and draw the free card, a tap on the result goes back, the last one closes the window.
		Guided(2);
		Assert.True(HeroManager.instance.hasHero(100101));
		Run("tap uiResult", "wait 1");
		Guided(1);
		Assert.True(local.isFinished(3));

		// Generals: open the window, pick the first general, set it to fight, close.
		Guided(4);
		Assert.True(local.isFinished(4));
		Assert.NotNull(HeroManager.instance.getGeneralHero());

		// The first dungeon lesson follows: its first guided tap (the PVE button) opens the map.
		Assert.Equal(5, local.curGuideModule);
		Guided(1);
		Assert.Equal(1, GuideManager._instance.getCurEvent().curStep);

		MonoInstancePool.ResetAllInstance();
		PlayerLoop.DataFolder = folder;
		LocalData.instance().readData();
		Assert.True(MonoInstancePool.getInstance<GuideLocalData>().isFinished(4));
		Assert.True(MonoInstancePool.getInstance<HeroManager>().hasHero(100101));
		Directory.Delete(folder, true);
	}
}
