using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Strings left null are not written, so they read back as null rather than as empty strings.
    /// </summary>
    [ProtoContract(Name = @"Mail")]
    [System.Serializable]
    public class Mail : IExtensible
    {
        [ProtoMember(1, Name = @"mailId")]
        public int mailId { get; set; }

        [ProtoMember(2, Name = @"title")]
        public string title { get; set; }

        [ProtoMember(3, Name = @"content")]
        public string content { get; set; }

        [ProtoMember(4, Name = @"reward")]
        public string reward { get; set; }

        [ProtoMember(5, Name = @"time")]
        public string time { get; set; }

        /// <summary>
        /// A false value is omitted on the wire, so an absent isRead and a false isRead read back
        /// the same.
        /// </summary>
        [ProtoMember(6, Name = @"isRead")]
        public bool isRead { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
