using System.IO;
using UnityEngine;
using Xunit;

// GameCtrl on the engine stand-in: the time-scale stack, and the win event held back by game time.
[Collection("PlayerPrefs")]
public class GameCtrlTests
{
	public GameCtrlTests()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "gamectrl_" + System.Guid.NewGuid().ToString("N"));
		// The time-scale stack starts empty for every test.
		GameCtrl.InitTimeScale();
	}

	[Fact]
	public void TimeScalesAreRestoredInOrder()
	{
		GameCtrl.SetTimeScale(1.5f);
		GameCtrl.Pause();
		// The second Pause while already paused adds no level: one Continue below brings back 1.5.
		GameCtrl.Pause();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameCtrl.isPause);

		GameCtrl.Continue();
		Assert.Equal(1.5f, Time.timeScale);
		Assert.False(GameCtrl.isPause);

		GameCtrl.RecoverTimeScale();
		Assert.Equal(1f, Time.timeScale);
		// Recovering with the stack already empty leaves the scale at 1.
		GameCtrl.RecoverTimeScale();
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GameWinFiresOnlyAfterItsWaitInGameTime()
	{
		int wins = 0;
		GameCtrl ctrl = GameCtrl.instance;
		ctrl.ListenGameState(null, () => wins++, null);
		ctrl.GameWin(1f);

		float start = Time.time;
		// This runs just under the one-second wait in game time, then a few more frames carry it
		// past.
		while (Time.time - start < 0.9f)
			PlayerLoop.Frame();
		Assert.Equal(0, wins);
		PlayerLoop.Step(5);
		Assert.Equal(1, wins);
		Object.DestroyImmediate(ctrl.gameObject);
	}
}
