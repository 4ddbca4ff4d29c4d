using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgSignInReq")]
    [System.Serializable]
    public class MsgSignInReq : IExtensible
    {
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        /// <summary>
        /// uid is tag 3 here but tag 4 in MsgReadMailReq. Each contract numbers its own fields, so
        /// tags cannot be copied between messages.
        /// </summary>
        [ProtoMember(3, Name = @"uid")]
        public int uid { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
