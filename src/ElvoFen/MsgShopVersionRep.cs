using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// note and shop are plain ints. A 0 is not written and decodes as 0, the same as a missing
    /// field.
    /// </summary>
    [ProtoContract(Name = @"MsgShopVersionRep")]
    [System.Serializable]
    public class MsgShopVersionRep : IExtensible
    {
        [ProtoMember(1, Name = @"note")]
        public int note { get; set; }

        [ProtoMember(2, Name = @"shop")]
        public int shop { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
