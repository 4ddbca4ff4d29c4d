using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// One row of the arcade ranking. The field numbers are the wire tags and must match the
    /// sender's.
    /// </summary>
    [ProtoContract(Name = @"ArcadeRank")]
    [System.Serializable]
    public class ArcadeRank : IExtensible
    {
        [ProtoMember(1, Name = @"uid")]
        public int uid { get; set; }

        [ProtoMember(2, Name = @"rank")]
        public int rank { get; set; }

        /// <summary>
        /// Area and name are strings. A field that was not sent is left null.
        /// </summary>
        [ProtoMember(3, Name = @"area")]
        public string area { get; set; }

        [ProtoMember(4, Name = @"name")]
        public string name { get; set; }

        [ProtoMember(5, Name = @"score")]
        public int score { get; set; }

        [ProtoMember(6, Name = @"scoreLevel")]
        public int scoreLevel { get; set; }

        [ProtoMember(7, Name = @"cost")]
        public int cost { get; set; }

        [ProtoMember(8, Name = @"stage")]
        public int stage { get; set; }

        [ProtoMember(9, Name = @"skinId")]
        public int skinId { get; set; }

        [ProtoMember(10, Name = @"vip")]
        public int vip { get; set; }

        [ProtoMember(11, Name = @"head")]
        public int head { get; set; }

        [ProtoMember(12, Name = @"frame")]
        public int frame { get; set; }

        /// <summary>
        /// Unknown fields are kept here when a message is read.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
