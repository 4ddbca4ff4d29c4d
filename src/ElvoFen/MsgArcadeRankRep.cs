using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgArcadeRankRep")]
    [System.Serializable]
    public class MsgArcadeRankRep : IExtensible
    {
        [ProtoMember(1, Name = @"rankList")]
        public List<ArcadeRank> rankList { get; } = new List<ArcadeRank>();

        /// <summary>
        /// Unlike rankList, this member is settable and not pre-created. It stays null unless the
        /// message carries field 2.
        /// </summary>
        [ProtoMember(2, Name = @"self")]
        public ArcadeRank self { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
