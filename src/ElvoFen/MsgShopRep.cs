using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// shopList is one string field, not a repeated field, so the wire carries no list structure
    /// for it.
    /// </summary>
    [ProtoContract(Name = @"MsgShopRep")]
    [System.Serializable]
    public class MsgShopRep : IExtensible
    {
        [ProtoMember(1, Name = @"type")]
        public int type { get; set; }

        [ProtoMember(2, Name = @"shopList")]
        public string shopList { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
