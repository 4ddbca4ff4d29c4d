/*
 * A protobuf-net message that pairs a required string key (field 1) with a required string value
 * (field 2); its wire layout matches ValueString, so either type can decode the other's bytes.
 */
using ProtoBuf;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [global::ProtoBuf.ProtoContract(Name = @"ValueObject")]
    [global::System.Serializable]
    public class ValueObject : global::ProtoBuf.IExtensible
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
        /// Because of IsRequired, protobuf-net writes field 2 on every serialization, even when the
        /// value is an empty string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
         => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, NS1591
