/*
 * A protobuf-net message that maps a required string key (field 1) to a repeated list of
 * ValueArray messages (field 2).
 */
using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [global::ProtoBuf.ProtoContract(Name = @"ValueIntMap")]
    [global::System.Serializable]
    public class ValueIntMap : global::ProtoBuf.IExtensible
    {
        private string _key;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// The list is created with the object and has no setter, so deserialization and callers
        /// add to it in place; an empty list writes no field 2 at all.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ValueArray> _value = new global::System.Collections.Generic.List<ValueArray>();
        [global::ProtoBuf.ProtoMember(2, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ValueArray> value
        {
            get { return _value; }
        }

        /// <summary>
        /// Keeps unrecognised fields so that a read followed by a write preserves them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
         => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, NS1591
