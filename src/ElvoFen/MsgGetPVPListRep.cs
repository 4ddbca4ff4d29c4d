using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgGetPVPListRep")]
    [System.Serializable]
    public class MsgGetPVPListRep : IExtensible
    {
        [ProtoMember(1, Name = @"list")]
        public List<PVPPlayer> list { get; } = new List<PVPPlayer>();

        /// <summary>
        /// Zero is the implicit default and is left off the wire, so a reader cannot tell zero from
        /// absent.
        /// </summary>
        [ProtoMember(2, Name = @"self")]
        public int self { get; set; }

        [ProtoMember(3, Name = @"name")]
        public string name { get; set; }

        [ProtoMember(4, Name = @"pars")]
        public List<PVPProperty> pars { get; } = new List<PVPProperty>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
