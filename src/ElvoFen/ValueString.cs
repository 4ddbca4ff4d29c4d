/*
 * A protobuf-net message that holds a required string key in field 1 and a required string value
 * in field 2.
 */
using ProtoBuf;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [global::ProtoBuf.ProtoContract(Name = @"ValueString")]
    [global::System.Serializable]
    public class ValueString : global::ProtoBuf.IExtensible
    {
        private string _key;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }
        private string _value;
        /// <summary>
        /// For strings, DataFormat.Default means UTF-8 bytes preceded by a length prefix.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Fields with numbers other than 1 and 2 are stored here and written back on
        /// serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
         => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, NS1591
