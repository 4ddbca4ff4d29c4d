using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgRankListRep")]
    [System.Serializable]
    public class MsgRankListRep : IExtensible
    {
        [ProtoMember(1, Name = @"type")]
        public int type { get; set; }

        [ProtoMember(2, Name = @"name")]
        public string name { get; set; }

        [ProtoMember(3, Name = @"rankList")]
        public List<Rank> rankList { get; } = new List<Rank>();

        /// <summary>
        /// Zero is not written, so an absent value reads as 0.
        /// </summary>
        [ProtoMember(4, Name = @"number")]
        public int number { get; set; }

        /// <summary>
        /// A single Rank separate from rankList. It is null when not sent.
        /// </summary>
        [ProtoMember(5, Name = @"rank")]
        public Rank rank { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
