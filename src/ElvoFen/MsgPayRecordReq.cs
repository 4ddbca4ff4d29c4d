using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgPayRecordReq")]
    [System.Serializable]
    public class MsgPayRecordReq : IExtensible
    {
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(3, Name = @"channel")]
        public string channel { get; set; }

        /// <summary>
        /// payType, orderId and goodsId are strings. Any left null are omitted from the output.
        /// </summary>
        [ProtoMember(4, Name = @"payType")]
        public string payType { get; set; }

        [ProtoMember(5, Name = @"orderId")]
        public string orderId { get; set; }

        [ProtoMember(6, Name = @"goodsId")]
        public string goodsId { get; set; }

        [ProtoMember(7, Name = @"name")]
        public string name { get; set; }

        /// <summary>
        /// A 32-bit float, always written as four fixed bytes. It keeps about seven significant
        /// digits.
        /// </summary>
        [ProtoMember(8, Name = @"money")]
        public float money { get; set; }

        [ProtoMember(9, Name = @"vip")]
        public int vip { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
