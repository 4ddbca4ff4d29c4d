using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Tags 1 to 5. An int left at 0 is not written and decodes as 0, so 0 cannot be told apart
    /// from unset.
    /// </summary>
    [ProtoContract(Name = @"MsgShopReq")]
    [System.Serializable]
    public class MsgShopReq : IExtensible
    {
        [ProtoMember(1, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(2, Name = @"channel")]
        public string channel { get; set; }

        [ProtoMember(3, Name = @"type")]
        public int type { get; set; }

        [ProtoMember(4, Name = @"language")]
        public int language { get; set; }

        [ProtoMember(5, Name = @"payCountry")]
        public int payCountry { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
