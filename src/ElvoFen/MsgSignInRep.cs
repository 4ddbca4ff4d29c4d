using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgSignInRep")]
    [System.Serializable]
    public class MsgSignInRep : IExtensible
    {
        [ProtoMember(1, Name = @"curIndex")]
        public int curIndex { get; set; }

        /// <summary>
        /// A single Item, not a list. It stays null when tag 2 is missing from the message.
        /// </summary>
        [ProtoMember(2, Name = @"data")]
        public Item data { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
