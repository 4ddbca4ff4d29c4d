using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgSignInInfoRep")]
    [System.Serializable]
    public class MsgSignInInfoRep : IExtensible
    {
        [ProtoMember(1, Name = @"lastIndex")]
        public int lastIndex { get; set; }

        /// <summary>
        /// Get-only list created up front. Decoding appends into it, so data is empty, never null,
        /// when no items arrive.
        /// </summary>
        [ProtoMember(2, Name = @"data")]
        public List<Item> data { get; } = new List<Item>();

        [ProtoMember(3, Name = @"signed")]
        public int signed { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
