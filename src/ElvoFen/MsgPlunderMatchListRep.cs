using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgPlunderMatchListRep")]
    [System.Serializable]
    public class MsgPlunderMatchListRep : IExtensible
    {
        [ProtoMember(1, Name = @"result")]
        public int result { get; set; }

        /// <summary>
        /// Same element type as enemyList in MsgPlunderEnemyListRep. Never null, and left empty
        /// when the sender writes no entries.
        /// </summary>
        [ProtoMember(2, Name = @"matchList")]
        public List<PlunderPlayerDataSimple> matchList { get; } = new List<PlunderPlayerDataSimple>();

        [ProtoMember(3, Name = @"area")]
        public string area { get; set; }

        [ProtoMember(4, Name = @"pars")]
        public List<PVPProperty> pars { get; } = new List<PVPProperty>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
