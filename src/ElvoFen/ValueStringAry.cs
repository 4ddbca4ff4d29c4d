/*
 * A protobuf-net message that attaches a repeated list of strings (field 2) to a required string
 * key (field 1).
 */
using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [global::ProtoBuf.ProtoContract(Name = @"ValueStringAry")]
    [global::System.Serializable]
    public class ValueStringAry : global::ProtoBuf.IExtensible
    {
        private string _key;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// The getter-only list starts empty and is filled in place; each element is written as its
        /// own field-2 entry, so order is preserved and duplicates are kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _value = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(2, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> value
        {
            get { return _value; }
        }

        /// <summary>
        /// Keeps unrecognised fields across a read and a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
         => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
