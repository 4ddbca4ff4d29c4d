using System.IO;
using ElvoFen;
using Xunit;

public class ProtocolTests
{
	// Written and read back the way VitHttpScript and ProtobufDispatcher do it.
	static T RoundTrip<T>(T msg)
	{
		MemoryStream ms = new MemoryStream();
		new ProtoModelSerializer().Serialize(ms, msg);
		// Rewind before reading, or Deserialize would start at the end of the written bytes.
		ms.Position = 0;
		// With no existing object given, a fresh T is built from the stream.
		return (T)new ProtoModelSerializer().Deserialize(ms, null, typeof(T));
	}

	[Fact]
	public void CollectionRequestKeepsNestedPlayerData()
	{
		// Version and channel are strings and must come back exactly as they were written.
		MsgDungeonCollectionReq req = new MsgDungeonCollectionReq { token = "tok", version = "2.14.0", channel = "666666", infoType = 1 };
		req.selfData = new PlunderPlayerData { guid = 7, level = 12, name = "me", fightPower = 3456, vip = 2 };
		req.selfData.selfData = new Hero_Data { templateID = 100011, level = 12, star = 3 };
		req.selfData.selfData.skills.Add(new PVPSkill { id = 300001, level = 4 });
		// A negative value checks that signed numbers survive encoding.
		req.selfData.selfData.pro.Add(new PVPProperty { key = 2, value = -1234 });
		req.selfData.dungeonIdList.Add(new ElvoFen.DungeonData { id = 20101 });
		// A repeated plain int field, unlike the message lists above it.
		req.selfData.treasureList.Add(5);

		MsgDungeonCollectionReq got = RoundTrip(req);

		Assert.Equal("tok", got.token);
		Assert.Equal("2.14.0", got.version);
		Assert.Equal("666666", got.channel);
		Assert.Equal(1, got.infoType);
		Assert.Equal(7, got.selfData.guid);
		Assert.Equal(12, got.selfData.level);
		Assert.Equal("me", got.selfData.name);
		Assert.Equal(3456, got.selfData.fightPower);
		Assert.Equal(2, got.selfData.vip);
		Assert.Equal(100011, got.selfData.selfData.templateID);
		Assert.Equal(3, got.selfData.selfData.star);
		Assert.Equal(300001, got.selfData.selfData.skills[0].id);
		Assert.Equal(4, got.selfData.selfData.skills[0].level);
		Assert.Equal(-1234, got.selfData.selfData.pro[0].value);
		// generalData was never set and comes back null, not as an empty object.
		Assert.Null(got.selfData.generalData);
		Assert.Equal(20101, Assert.Single(got.selfData.dungeonIdList).id);
		Assert.Equal(new[] { 5 }, got.selfData.treasureList);
	}

	[Fact]
	public void CollectionReplyKeepsBothAwardLists()
	{
		MsgDungeonCollectionRep rep = new MsgDungeonCollectionRep { result = 1, infoType = 1, defFail = 2, atkSuc = 3, collected = 1 };
		rep.extraData_yday.Add(new CollectionAwardData { paramType = 1, paramId = 0, paramNum = 500 });
		// Yesterday's list has one entry and today's has two; both keep their own entries and
		// their order.
		rep.extraData_tday.Add(new CollectionAwardData { paramType = 2, paramId = 0, paramNum = 20 });
		rep.extraData_tday.Add(new CollectionAwardData { paramType = 3, paramId = 510001, paramNum = 4 });

		MsgDungeonCollectionRep got = RoundTrip(rep);

		Assert.Equal(1, got.result);
		Assert.Equal(1, got.infoType);
		Assert.Equal(2, got.defFail);
		Assert.Equal(3, got.atkSuc);
		Assert.Equal(1, got.collected);
		Assert.Equal(500, Assert.Single(got.extraData_yday).paramNum);
		Assert.Equal(2, got.extraData_tday.Count);
		Assert.Equal(2, got.extraData_tday[0].paramType);
		Assert.Equal(510001, got.extraData_tday[1].paramId);
		Assert.Equal(4, got.extraData_tday[1].paramNum);
	}
}
