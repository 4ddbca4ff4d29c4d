using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// One rank band with up to three rewards, each given as type, item id and count.
    /// </summary>
    [ProtoContract(Name = @"ArcadeAward")]
    [System.Serializable]
    public class ArcadeAward : IExtensible
    {
        /// <summary>
        /// The field numbers must match the sender's. A missing field reads as 0.
        /// </summary>
        [ProtoMember(1, Name = @"rank_min")]
        public int rank_min { get; set; }

        [ProtoMember(2, Name = @"rank_max")]
        public int rank_max { get; set; }

        [ProtoMember(3, Name = @"type1")]
        public int type1 { get; set; }

        [ProtoMember(4, Name = @"itemid1")]
        public int itemid1 { get; set; }

        [ProtoMember(5, Name = @"num1")]
        public int num1 { get; set; }

        [ProtoMember(6, Name = @"type2")]
        public int type2 { get; set; }

        [ProtoMember(7, Name = @"itemid2")]
        public int itemid2 { get; set; }

        [ProtoMember(8, Name = @"num2")]
        public int num2 { get; set; }

        [ProtoMember(9, Name = @"type3")]
        public int type3 { get; set; }

        [ProtoMember(10, Name = @"itemid3")]
        public int itemid3 { get; set; }

        [ProtoMember(11, Name = @"num3")]
        public int num3 { get; set; }

        /// <summary>
        /// Unknown fields are kept here when a message is read.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
