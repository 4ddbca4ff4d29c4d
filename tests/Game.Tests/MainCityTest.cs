using System;
using System.IO;
using UnityEngine;
using Xunit;

// A returning player in the main city: the first launch saves the player with the tutorial closed,
// the second reads the save and enters the main city.
public abstract class MainCityTest : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "city_" + Guid.NewGuid().ToString("N"));

	protected MainCityTest()
	{
		Launch();
		MonoInstancePool.getInstance<GuideLocalData>().closeAllGuide();
		MonoInstancePool.getInstance<GuideLocalData>().saveData();
		Restart();
	}

	// The next start on the same save, into the main city.
	protected void Restart()
	{
		Launch();
		LoginUI.instance.EnterGame();
		PlayerLoop.Step(5);
		Assert.Equal("DemoMainScene", Application.loadedLevelName);
	}

	void Launch() { StartTests.Start(folder); }

	public void Dispose() { Directory.Delete(folder, true); }
}
