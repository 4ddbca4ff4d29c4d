using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgPlunderStartRep")]
    [System.Serializable]
    public class MsgPlunderStartRep : IExtensible
    {
        [ProtoMember(1, Name = @"result")]
        public int result { get; set; }

        [ProtoMember(2, Name = @"underAtkCount")]
        public int underAtkCount { get; set; }

        /// <summary>
        /// Either hero may be null when the sender omits it.
        /// </summary>
        [ProtoMember(3, Name = @"hero")]
        public Hero_Data hero { get; set; }

        [ProtoMember(4, Name = @"generalHero")]
        public Hero_Data generalHero { get; set; }

        /// <summary>
        /// Both int lists are unpacked, one tag per element, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(5, Name = @"treasureList")]
        public List<int> treasureList { get; } = new List<int>();

        [ProtoMember(6, Name = @"dungeonIdList")]
        public List<int> dungeonIdList { get; } = new List<int>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
