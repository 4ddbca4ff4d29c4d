using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Eleven fields, numbered 1 to 11 with no gaps. A new field takes 12 or higher.
    /// </summary>
    [ProtoContract(Name = @"MsgArcadeUpdateReq")]
    [System.Serializable]
    public class MsgArcadeUpdateReq : IExtensible
    {
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(3, Name = @"name")]
        public string name { get; set; }

        [ProtoMember(4, Name = @"vip")]
        public int vip { get; set; }

        [ProtoMember(5, Name = @"head")]
        public int head { get; set; }

        [ProtoMember(6, Name = @"frame")]
        public int frame { get; set; }

        /// <summary>
        /// score, reviveCount and scoreLevel are separate ints. Any of them at zero is omitted when
        /// written and reads back as zero.
        /// </summary>
        [ProtoMember(7, Name = @"score")]
        public int score { get; set; }

        [ProtoMember(8, Name = @"reviveCount")]
        public int reviveCount { get; set; }

        [ProtoMember(9, Name = @"dungeon")]
        public int dungeon { get; set; }

        [ProtoMember(10, Name = @"skinId")]
        public int skinId { get; set; }

        [ProtoMember(11, Name = @"scoreLevel")]
        public int scoreLevel { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
