using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgRankListReq")]
    [System.Serializable]
    public class MsgRankListReq : IExtensible
    {
        /// <summary>
        /// Fields 1 through 15 encode with one-byte tags. equips at 15 is the last number that
        /// still fits in one byte.
        /// </summary>
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        /// <summary>
        /// uid sits at 3 here but at 4 in MsgMailListReq. The number belongs to each message.
        /// </summary>
        [ProtoMember(3, Name = @"uid")]
        public int uid { get; set; }

        [ProtoMember(4, Name = @"type")]
        public int type { get; set; }

        [ProtoMember(5, Name = @"username")]
        public string username { get; set; }

        [ProtoMember(6, Name = @"fight")]
        public int fight { get; set; }

        [ProtoMember(7, Name = @"star")]
        public int star { get; set; }

        [ProtoMember(8, Name = @"stage")]
        public int stage { get; set; }

        [ProtoMember(9, Name = @"weaponFight")]
        public int weaponFight { get; set; }

        [ProtoMember(10, Name = @"score")]
        public int score { get; set; }

        [ProtoMember(11, Name = @"level")]
        public int level { get; set; }

        [ProtoMember(12, Name = @"frame")]
        public int frame { get; set; }

        [ProtoMember(13, Name = @"head")]
        public int head { get; set; }

        [ProtoMember(14, Name = @"vip")]
        public int vip { get; set; }

        /// <summary>
        /// Each Equip is written as its own length-delimited entry, and the list is never null.
        /// </summary>
        [ProtoMember(15, Name = @"equips")]
        public List<Equip> equips { get; } = new List<Equip>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
