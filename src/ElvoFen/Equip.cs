using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// An equip id with its level. The field numbers are the wire tags.
    /// </summary>
    [ProtoContract(Name = @"Equip")]
    [System.Serializable]
    public class Equip : IExtensible
    {
        [ProtoMember(1, Name = @"id")]
        public int id { get; set; }

        [ProtoMember(2, Name = @"level")]
        public int level { get; set; }

        /// <summary>
        /// Unknown fields are kept here when a message is read.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
