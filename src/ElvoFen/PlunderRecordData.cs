using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// area and time stay as strings; nothing here parses them. gold, gem and equipMat are 0 when
    /// absent.
    /// </summary>
    [ProtoContract(Name = @"PlunderRecordData")]
    [System.Serializable]
    public class PlunderRecordData : IExtensible
    {
        /// <summary>
        /// result and isAtk are ints, not bool or enum. Any value the sender uses passes through
        /// unchecked.
        /// </summary>
        [ProtoMember(1, Name = @"result")]
        public int result { get; set; }

        [ProtoMember(2, Name = @"isAtk")]
        public int isAtk { get; set; }

        [ProtoMember(3, Name = @"name")]
        public string name { get; set; }

        [ProtoMember(4, Name = @"gold")]
        public int gold { get; set; }

        [ProtoMember(5, Name = @"gem")]
        public int gem { get; set; }

        [ProtoMember(6, Name = @"equipMat")]
        public int equipMat { get; set; }

        [ProtoMember(7, Name = @"area")]
        public string area { get; set; }

        [ProtoMember(8, Name = @"time")]
        public string time { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
