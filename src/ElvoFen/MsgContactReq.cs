using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Nine fields. The string ones are skipped when null and type is skipped when zero, so a
    /// receiver must treat each as optional.
    /// </summary>
    [ProtoContract(Name = @"MsgContactReq")]
    [System.Serializable]
    public class MsgContactReq : IExtensible
    {
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(3, Name = @"channel")]
        public string channel { get; set; }

        [ProtoMember(4, Name = @"device")]
        public string device { get; set; }

        [ProtoMember(5, Name = @"OSName")]
        public string OSName { get; set; }

        [ProtoMember(6, Name = @"OSVersion")]
        public string OSVersion { get; set; }

        [ProtoMember(7, Name = @"resolution")]
        public string resolution { get; set; }

        [ProtoMember(8, Name = @"type")]
        public int type { get; set; }

        /// <summary>
        /// question is the last field (9). New fields must use numbers above it.
        /// </summary>
        [ProtoMember(9, Name = @"question")]
        public string question { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
