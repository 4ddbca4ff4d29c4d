using System.IO;
using System.Reflection;
using ElvoFen;
using UnityEngine;
using Xunit;

// Framework: saved player data outlives a pool reset; a server frame reaches its registered handler.
[Collection("PlayerPrefs")]
public class FrameworkTests
{
	public FrameworkTests()
	{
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
		Assert.Equal(0, after.GetMedicineNum(2));
		after.ReadMedicineData();
		Assert.Equal(3, after.GetMedicineNum(0));
		Assert.Equal(5, after.GetMedicineNum(2));
	}

	[Fact]
	public void CollectionReplyFrameReachesItsHandler()
	{
		GlobalData.bEnableNetwork = true;
		HttpMsgHandler.registerHandler();
		DungeonDataManager.instance.bDailyCollectionTaken = false;

		// The frame as VitHttpScript.POST builds it: [length][message id][protobuf body].
		byte[] body;
		using (MemoryStream ms = new MemoryStream())
		{
			new ProtoModelSerializer().Serialize(ms, new MsgDungeonCollectionRep { result = 1, infoType = (int)GlobalDef.DungeonCollectionInfoType.GET_INFO, collected = 1 });
			body = ms.ToArray();
		}
		ByteArray frame = new ByteArray();
		frame.WriteInt(body.Length);
		frame.WriteInt((int)GlobalDef.MsgID.GlobalDef_MsgID_Get_Dungeon_Collection_Rep);
		frame.WriteBytes(body);

		// Handed to VitHttpScript.parseMessage as a reply body, which dispatches each frame.
		typeof(VitHttpScript).GetMethod("parseMessage", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(VitHttpScript.GetInstance(), new object[] { frame.Buffer });

		GlobalData.bEnableNetwork = false;
		Assert.True(DungeonDataManager.instance.bDailyCollectionTaken);
	}
}
