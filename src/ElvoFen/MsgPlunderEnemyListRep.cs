using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgPlunderEnemyListRep")]
    [System.Serializable]
    public class MsgPlunderEnemyListRep : IExtensible
    {
        [ProtoMember(1, Name = @"result")]
        public int result { get; set; }

        [ProtoMember(2, Name = @"enemyList")]
        public List<PlunderPlayerDataSimple> enemyList { get; } = new List<PlunderPlayerDataSimple>();

        /// <summary>
        /// Field 3 here but 4 in MsgGetPVPListRep and MsgPlunderMatchListRep. The number is fixed
        /// per message.
        /// </summary>
        [ProtoMember(3, Name = @"pars")]
        public List<PVPProperty> pars { get; } = new List<PVPProperty>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
