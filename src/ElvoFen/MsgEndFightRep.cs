using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgEndFightRep")]
    [System.Serializable]
    public class MsgEndFightRep : IExtensible
    {
        [ProtoMember(1, Name = @"list")]
        public List<PVPPlayer> list { get; } = new List<PVPPlayer>();

        /// <summary>
        /// self is an int here, while field 2 named self in MsgArcadeRankRep is a message. The two
        /// types do not interchange.
        /// </summary>
        [ProtoMember(2, Name = @"self")]
        public int self { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
