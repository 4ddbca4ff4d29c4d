using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgMailListReq")]
    [System.Serializable]
    public class MsgMailListReq : IExtensible
    {
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(3, Name = @"channel")]
        public string channel { get; set; }

        /// <summary>
        /// Field 4 here, while MsgRankListReq carries uid at 3. The number belongs to each message,
        /// not to the name.
        /// </summary>
        [ProtoMember(4, Name = @"uid")]
        public int uid { get; set; }

        [ProtoMember(5, Name = @"language")]
        public int language { get; set; }

        /// <summary>
        /// Zero is the default and is not written.
        /// </summary>
        [ProtoMember(6, Name = @"payCountry")]
        public int payCountry { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
