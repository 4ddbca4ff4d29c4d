using ProtoBuf;
#pragma warning disable CS1591, CS0612, NS1591

//掠夺界面对应玩家信息
namespace ElvoFen
{
/// <summary>
/// Tags are not in declaration order (name is 3, area is 6). The numbers, not the field order, fix
/// the wire layout. The field initializers give 0 or "" when a tag is missing.
/// </summary>
[global::ProtoBuf.ProtoContract(Name = @"PlunderPlayerDataSimple")]
public class PlunderPlayerDataSimple : global::ProtoBuf.IExtensible
{
    [global::ProtoBuf.ProtoMember(1)]
    public int		uid = 0;
    [global::ProtoBuf.ProtoMember(2)]
    public int		level = 0;
    [global::ProtoBuf.ProtoMember(4)]
    public int		fight = 0;
    [global::ProtoBuf.ProtoMember(5)]
    public int		dungeonCount = 0;
    [global::ProtoBuf.ProtoMember(7)]
    public int      head = 0;
    [global::ProtoBuf.ProtoMember(8)]
    public int      headFrame = 0;
    [global::ProtoBuf.ProtoMember(9)]
    public int		fashion = 0;
    [global::ProtoBuf.ProtoMember(3)]
    public string	name = "";
    [global::ProtoBuf.ProtoMember(6)]
    public string	area = "";
    [global::ProtoBuf.ProtoMember(10)]
    public int      vip = 0;

    [global::ProtoBuf.ProtoMember(11)]
    public int      generalId = 0;
    [global::ProtoBuf.ProtoMember(12)]
    public int      generalLevel = 0;

    /// <summary>
    /// Shared across all opponents as the highest select count seen; any Parse resets it to 0.
    /// </summary>
    static public int iSelectCountMax = 0;
    /// <summary>
    /// iSelectCount, bHasFight and bHasSelect have no ProtoMember. They are local state only and
    /// are never sent or decoded.
    /// </summary>
    public int iSelectCount = 0;

    public bool bHasFight = false;
    public bool bHasSelect = false;

    /// <summary>
    /// Copies every wire field from _serverData, then resets local state. A null argument throws at
    /// the first read.
    /// </summary>
    public void Parse(ElvoFen.PlunderPlayerDataSimple _serverData)
    {
        uid            = _serverData.uid;
        level           = _serverData.level;
        name            = _serverData.name;
        fight           = _serverData.fight;
        dungeonCount    = _serverData.dungeonCount;
        area            = _serverData.area;
        head            = _serverData.head;
        headFrame = _serverData.headFrame;
        fashion         = _serverData.fashion;
        vip             = _serverData.vip;
        generalId       = _serverData.generalId;
        generalLevel    = _serverData.generalLevel;
        // A head or frame of 0 or less is replaced by the VIP-based default.
        if (head <= 0)
            head = HeadSetting.GetDefaultIconByVipLevel(vip);
        if (headFrame <= 0)
            headFrame = HeadSetting.GetDefaultFrameByVipLevel(vip);
        // The resets run after the copy, so a reparsed opponent starts unselected and unfought.
        iSelectCount = 0;
        iSelectCountMax = 0; //如果配置匹配数量增加或者匹配规则更复杂就需要修改
        bHasFight = false;
        bHasSelect = false;
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
     => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
}

#pragma warning restore CS1591, CS0612, NS1591
