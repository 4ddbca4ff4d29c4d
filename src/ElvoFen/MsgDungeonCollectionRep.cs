using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgDungeonCollectionRep")]
    [System.Serializable]
    public class MsgDungeonCollectionRep : IExtensible
    {
        /// <summary>
        /// The counters in fields 2 to 5 read as zero when absent.
        /// </summary>
        [ProtoMember(1, Name = @"result")]
        public int result { get; set; }

        [ProtoMember(2, Name = @"infoType")]
        public int infoType { get; set; }

        [ProtoMember(3, Name = @"defFail")]
        public int defFail { get; set; }

        [ProtoMember(4, Name = @"atkSuc")]
        public int atkSuc { get; set; }

        [ProtoMember(5, Name = @"collected")]
        public int collected { get; set; }

        /// <summary>
        /// Fields 6 and 7 share an element type, so only their numbers tell them apart on the wire.
        /// Swapping those numbers swaps the lists.
        /// </summary>
        [ProtoMember(6, Name = @"extraData_yday")]
        public List<CollectionAwardData> extraData_yday { get; } = new List<CollectionAwardData>();

        [ProtoMember(7, Name = @"extraData_tday")]
        public List<CollectionAwardData> extraData_tday { get; } = new List<CollectionAwardData>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
