using System.IO;
using UnityEngine;
using Xunit;

// ChannelMgr reads the phone's config (JSON through the node API); the debug code never reaches it.
[Collection("PlayerPrefs")]
public class PhoneConfigTests
{
	[Fact]
	public void ChannelComesFromTheConfigAndDebugStaysOff()
	{
		PlayerLoop.DataFolder = Path.Combine(Path.GetTempPath(), "phone_" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(PlayerLoop.DataFolder);
		File.WriteAllText(Path.Combine(PlayerLoop.DataFolder, AndroidJavaObject.ConfigFileName),
			"{\"channel\":\"000266\",\"version\":\"2.15.0\",\"paramCode\":\"197355\"}");

		ChannelMgr.GetInstance().init();

		Assert.Equal("000266", ChannelMgr.GetInstance().getChannelId());
		Assert.True(ChannelMgr.GetInstance().IsCM());
		Assert.Equal("2.15.0", ChannelMgr.GetInstance().versionName);
		Assert.Equal(0, GlobalData.closeDebug);

		// The default phone again, for the other tests.
		File.Delete(Path.Combine(PlayerLoop.DataFolder, AndroidJavaObject.ConfigFileName));
		ChannelMgr.GetInstance().init();
	}
}
