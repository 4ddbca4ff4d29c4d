/*
 * A protobuf-net message that pairs a required string key (field 1) with a required int value
 * (field 2).
 */
using ProtoBuf;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [global::ProtoBuf.ProtoContract(Name = @"ValueInt")]
    [global::System.Serializable]
    public class ValueInt : global::ProtoBuf.IExtensible
    {
        private string _key;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        private int _value;
        /// <summary>
        /// TwosComplement encodes the int as a plain varint, so a negative value such as -1 takes
        /// ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Holds any unknown fields read from the wire so that they are kept when the message is
        /// written back.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
         => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, NS1591
