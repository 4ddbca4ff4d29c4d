using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Tags 1 to 12 in declaration order. name is the only reference field and stays null if not
    /// sent. The ints default to 0.
    /// </summary>
    [ProtoContract(Name = @"PVPPlayer")]
    [System.Serializable]
    public class PVPPlayer : IExtensible
    {
        [ProtoMember(1, Name = @"guid")]
        public int guid { get; set; }

        [ProtoMember(2, Name = @"name")]
        public string name { get; set; }

        [ProtoMember(3, Name = @"level")]
        public int level { get; set; }

        [ProtoMember(4, Name = @"score")]
        public int score { get; set; }

        [ProtoMember(5, Name = @"templateID")]
        public int templateID { get; set; }

        /// <summary>
        /// Tag 6 is what must stay fixed. The lower-case property name only affects schema output.
        /// </summary>
        [ProtoMember(6, Name = @"generallevel")]
        public int generallevel { get; set; }

        [ProtoMember(7, Name = @"generalStar")]
        public int generalStar { get; set; }

        [ProtoMember(8, Name = @"fightPower")]
        public int fightPower { get; set; }

        [ProtoMember(9, Name = @"fashion")]
        public int fashion { get; set; }

        [ProtoMember(10, Name = @"vip")]
        public int vip { get; set; }

        [ProtoMember(11, Name = @"head")]
        public int head { get; set; }

        [ProtoMember(12, Name = @"frame")]
        public int frame { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
