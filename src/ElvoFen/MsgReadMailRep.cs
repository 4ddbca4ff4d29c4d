using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Field numbers 1 to 3 are the wire format. Changing or reusing one breaks decoding against
    /// the other side.
    /// </summary>
    [ProtoContract(Name = @"MsgReadMailRep")]
    [System.Serializable]
    public class MsgReadMailRep : IExtensible
    {
        [ProtoMember(1, Name = @"mailId")]
        public int mailId { get; set; }

        [ProtoMember(2, Name = @"reward")]
        public string reward { get; set; }

        [ProtoMember(3, Name = @"delMail")]
        public bool delMail { get; set; }

        /// <summary>
        /// Keeps fields with unknown numbers, so they survive a decode followed by a re-encode.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
