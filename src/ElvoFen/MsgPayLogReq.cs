using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgPayLogReq")]
    [System.Serializable]
    public class MsgPayLogReq : IExtensible
    {
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(3, Name = @"channel")]
        public string channel { get; set; }

        /// <summary>
        /// An int varint here, while MsgPayRecordReq sends money as a float at field 8. The two
        /// encodings are not interchangeable.
        /// </summary>
        [ProtoMember(4, Name = @"money")]
        public int money { get; set; }

        [ProtoMember(5, Name = @"name")]
        public string name { get; set; }

        [ProtoMember(6, Name = @"md5")]
        public string md5 { get; set; }

        /// <summary>
        /// Zero is not written.
        /// </summary>
        [ProtoMember(7, Name = @"vip")]
        public int vip { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
