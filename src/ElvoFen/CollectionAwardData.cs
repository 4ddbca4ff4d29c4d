using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// One award parameter, given as type, id and count. The field numbers must match the sender's.
    /// </summary>
    [ProtoContract(Name = @"CollectionAwardData")]
    [System.Serializable]
    public class CollectionAwardData : IExtensible
    {
        [ProtoMember(1, Name = @"paramType")]
        public int paramType { get; set; }

        [ProtoMember(2, Name = @"paramId")]
        public int paramId { get; set; }

        [ProtoMember(3, Name = @"paramNum")]
        public int paramNum { get; set; }

        /// <summary>
        /// Unknown fields are kept here when a message is read.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
