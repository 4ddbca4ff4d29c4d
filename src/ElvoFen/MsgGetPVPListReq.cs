using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgGetPVPListReq")]
    [System.Serializable]
    public class MsgGetPVPListReq : IExtensible
    {
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(3, Name = @"name")]
        public string name { get; set; }

        [ProtoMember(4, Name = @"fightPower")]
        public int fightPower { get; set; }

        [ProtoMember(5, Name = @"vip")]
        public int vip { get; set; }

        [ProtoMember(6, Name = @"head")]
        public int head { get; set; }

        [ProtoMember(7, Name = @"frame")]
        public int frame { get; set; }

        /// <summary>
        /// A null Hero_Data is not written, and a reader sees null whenever the field is absent.
        /// </summary>
        [ProtoMember(8, Name = @"selfData")]
        public Hero_Data selfData { get; set; }

        [ProtoMember(9, Name = @"generalData")]
        public Hero_Data generalData { get; set; }

        [ProtoMember(10, Name = @"fashion")]
        public int fashion { get; set; }

        /// <summary>
        /// Not marked packed, so each element is written with its own tag and varint. An empty list
        /// is omitted entirely.
        /// </summary>
        [ProtoMember(11, Name = @"treasureList")]
        public List<int> treasureList { get; } = new List<int>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
