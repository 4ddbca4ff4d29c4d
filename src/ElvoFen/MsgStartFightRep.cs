using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgStartFightRep")]
    [System.Serializable]
    public class MsgStartFightRep : IExtensible
    {
        /// <summary>
        /// hero and generalHero share the Hero_Data type but use separate tags. Either stays null
        /// if not sent.
        /// </summary>
        [ProtoMember(1, Name = @"hero")]
        public Hero_Data hero { get; set; }

        [ProtoMember(2, Name = @"generalHero")]
        public Hero_Data generalHero { get; set; }

        /// <summary>
        /// Get-only, so treasureList is empty, never null, when nothing arrives.
        /// </summary>
        [ProtoMember(3, Name = @"treasureList")]
        public List<int> treasureList { get; } = new List<int>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
