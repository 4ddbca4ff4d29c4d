/*
 * A protobuf-net message that maps a required string key (field 1) to a repeated list of
 * ValueStringAry messages (field 2), giving two levels: a key, then named string lists.
 */
using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [global::ProtoBuf.ProtoContract(Name = @"ValueStringMap")]
    [global::System.Serializable]
    public class ValueStringMap : global::ProtoBuf.IExtensible
    {
        private string _key;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }
        /// <summary>
        /// Each ValueStringAry is written as a length-delimited submessage under field 2; the list
        /// is never null because it is created with the object and has no setter.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ValueStringAry> _value = new global::System.Collections.Generic.List<ValueStringAry>();
        [global::ProtoBuf.ProtoMember(2, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ValueStringAry> value
        {
            get { return _value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
         => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, NS1591
