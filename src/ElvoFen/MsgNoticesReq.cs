using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgNoticesReq")]
    [System.Serializable]
    public class MsgNoticesReq : IExtensible
    {
        /// <summary>
        /// Unlike most requests here there is no token field, and version sits at 1 rather than 2.
        /// </summary>
        [ProtoMember(1, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(2, Name = @"channel")]
        public string channel { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
