using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Four int fields, tags 1 to 4. Any left at 0 is omitted on the wire and reads back as 0,
    /// indistinguishable from unset.
    /// </summary>
    [ProtoContract(Name = @"PVPEquip")]
    [System.Serializable]
    public class PVPEquip : IExtensible
    {
        [ProtoMember(1, Name = @"id")]
        public int id { get; set; }

        [ProtoMember(2, Name = @"level")]
        public int level { get; set; }

        [ProtoMember(3, Name = @"type")]
        public int type { get; set; }

        [ProtoMember(4, Name = @"stepLevel")]
        public int stepLevel { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
