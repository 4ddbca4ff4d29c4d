using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Tags 1 to 13. selfData and generalData are null when absent. The two lists are get-only and
    /// come back empty, never null.
    /// </summary>
    [ProtoContract(Name = @"PlunderPlayerData")]
    [System.Serializable]
    public class PlunderPlayerData : IExtensible
    {
        [ProtoMember(1, Name = @"guid")]
        public int guid { get; set; }

        [ProtoMember(2, Name = @"level")]
        public int level { get; set; }

        [ProtoMember(3, Name = @"name")]
        public string name { get; set; }

        [ProtoMember(4, Name = @"fightPower")]
        public int fightPower { get; set; }

        [ProtoMember(5, Name = @"selfData")]
        public Hero_Data selfData { get; set; }

        [ProtoMember(6, Name = @"generalData")]
        public Hero_Data generalData { get; set; }

        [ProtoMember(7, Name = @"fashion")]
        public int fashion { get; set; }

        [ProtoMember(8, Name = @"vip")]
        public int vip { get; set; }

        [ProtoMember(9, Name = @"head")]
        public int head { get; set; }

        [ProtoMember(10, Name = @"frame")]
        public int frame { get; set; }

        /// <summary>
        /// dungeonCount is sent separately from dungeonIdList. Nothing here keeps the count equal
        /// to the list length.
        /// </summary>
        [ProtoMember(11, Name = @"dungeonCount")]
        public int dungeonCount { get; set; }

        [ProtoMember(12, Name = @"dungeonIdList")]
        public List<DungeonData> dungeonIdList { get; } = new List<DungeonData>();

        [ProtoMember(13, Name = @"treasureList")]
        public List<int> treasureList { get; } = new List<int>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
