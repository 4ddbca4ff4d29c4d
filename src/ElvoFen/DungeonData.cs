/*
 * Defines a protobuf-net message holding one integer id, with an extension slot where unknown
 * fields met during deserialization are stored.
 */
using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"DungeonData")]
    [System.Serializable]
    public class DungeonData : IExtensible
    {
        /// <summary>
        /// Tag 1 identifies this field on the wire; changing it makes earlier serialized data
        /// unreadable.
        /// </summary>
        [ProtoMember(1, Name = @"id")]
        public int id { get; set; }

        /// <summary>
        /// Stays null until the extension object is requested with createIfMissing set to true.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
