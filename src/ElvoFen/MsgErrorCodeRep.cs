using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// code and type are skipped when zero, and str and url when null, so any of the four may be
    /// missing.
    /// </summary>
    [ProtoContract(Name = @"MsgErrorCodeRep")]
    [System.Serializable]
    public class MsgErrorCodeRep : IExtensible
    {
        [ProtoMember(1, Name = @"code")]
        public int code { get; set; }

        [ProtoMember(2, Name = @"str")]
        public string str { get; set; }

        [ProtoMember(3, Name = @"type")]
        public int type { get; set; }

        [ProtoMember(4, Name = @"url")]
        public string url { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
