using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgGiftListRep")]
    [System.Serializable]
    public class MsgGiftListRep : IExtensible
    {
        /// <summary>
        /// Never null. A reply with no entries leaves it empty rather than null.
        /// </summary>
        [ProtoMember(1, Name = @"giftList")]
        public List<Gift> giftList { get; } = new List<Gift>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
