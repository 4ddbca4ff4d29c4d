using System.IO;
using UnityEngine;
using Xunit;

// Framework: saved player data outlives a pool reset.
[Collection("PlayerPrefs")]
public class FrameworkTests
{
	public FrameworkTests()
	{
		// Each test gets its own temporary prefs folder, so saved data never leaks between tests.
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "framework_" + System.Guid.NewGuid().ToString("N"));
	}

	[Fact]
	public void MedicineCountsAreReadBackAfterPoolReset()
	{
		UserData before = UserData.instance;
		before.setMedicineNum(new int[] { 3, 0, 5 }, new int[] { 1, 0, 0 });
		before.SaveMedicineData();

		MonoInstancePool.ResetAllInstance();
		PlayerLoop.Frame();
		PlayerLoop.DataFolder = PlayerLoop.DataFolder;	// reload the prefs file from disk

		UserData after = UserData.instance;
		Assert.NotSame(before, after);
		// The new instance reads zero before ReadMedicineData, so the later counts come from the
		// saved prefs and not from memory carried over.
		Assert.Equal(0, after.GetMedicineNum(2));
		after.ReadMedicineData();
		Assert.Equal(3, after.GetMedicineNum(0));
		Assert.Equal(5, after.GetMedicineNum(2));
	}
}
