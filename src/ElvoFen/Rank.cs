using ProtoBuf;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
/// <summary>
/// Public fields, not properties. protobuf-net serializes them by tags 1 to 10 all the same.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = @"Rank")]
public class Rank : global::ProtoBuf.IExtensible
{
	[global::ProtoBuf.ProtoMember(1)]
	public int uid;
	[global::ProtoBuf.ProtoMember(2)]
	public string username;
	[global::ProtoBuf.ProtoMember(3)]
	public int fight;
	[global::ProtoBuf.ProtoMember(4)]
	public int star;
	[global::ProtoBuf.ProtoMember(5)]
	public int weaponFight;
	[global::ProtoBuf.ProtoMember(6)]
	public int stage;
	[global::ProtoBuf.ProtoMember(7)]
	public int score;
	
	/// <summary>
	/// vipLevel has no ProtoMember, so decoding never fills it. Only vip, tag 8, comes over the
	/// wire.
	/// </summary>
	public int vipLevel;
	[global::ProtoBuf.ProtoMember(8)]
	public int vip;
	[global::ProtoBuf.ProtoMember(9)]
	public int head;
	[global::ProtoBuf.ProtoMember(10)]
	public int frame;

	private global::ProtoBuf.IExtension extensionObject;
	global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
	 => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}

#pragma warning restore CS1591, CS0612, NS1591
