using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Each int left at zero, and url if null, is omitted when written. A missing field therefore
    /// reads back as zero or null.
    /// </summary>
    [ProtoContract(Name = @"MsgAccountOnOffRep")]
    [System.Serializable]
    public class MsgAccountOnOffRep : IExtensible
    {
        [ProtoMember(1, Name = @"result")]
        public int result { get; set; }

        [ProtoMember(2, Name = @"url")]
        public string url { get; set; }

        [ProtoMember(3, Name = @"pvp")]
        public int pvp { get; set; }

        [ProtoMember(4, Name = @"arcade")]
        public int arcade { get; set; }

        [ProtoMember(5, Name = @"blood")]
        public int blood { get; set; }

        [ProtoMember(6, Name = @"lottery")]
        public int lottery { get; set; }

        [ProtoMember(7, Name = @"clearLevel")]
        public int clearLevel { get; set; }

        [ProtoMember(8, Name = @"adsOption")]
        public int adsOption { get; set; }

        /// <summary>
        /// Number 9 is the highest used here. A new field needs an unused number, not a reused one.
        /// </summary>
        [ProtoMember(9, Name = @"plunderDailyCountMax")]
        public int plunderDailyCountMax { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
