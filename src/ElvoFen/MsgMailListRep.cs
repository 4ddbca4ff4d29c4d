using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgMailListRep")]
    [System.Serializable]
    public class MsgMailListRep : IExtensible
    {
        /// <summary>
        /// Never null. An empty reply leaves the list empty, and deserializing into a used instance
        /// appends.
        /// </summary>
        [ProtoMember(1, Name = @"mailList")]
        public List<Mail> mailList { get; } = new List<Mail>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
