using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// A hero snapshot: template, level, star and repeated lists. The field numbers are the wire
    /// tags.
    /// </summary>
    [ProtoContract(Name = @"Hero_Data")]
    [System.Serializable]
    public class Hero_Data : IExtensible
    {
        [ProtoMember(1, Name = @"templateID")]
        public int templateID { get; set; }

        [ProtoMember(2, Name = @"level")]
        public int level { get; set; }

        [ProtoMember(3, Name = @"star")]
        public int star { get; set; }

        /// <summary>
        /// The repeated fields are get-only lists created up front. Reading a message appends to
        /// them, so they are empty, not null, when nothing was sent.
        /// </summary>
        [ProtoMember(4, Name = @"skills")]
        public List<PVPSkill> skills { get; } = new List<PVPSkill>();

        [ProtoMember(5, Name = @"skills_passive")]
        public List<PVPSkill> skills_passive { get; } = new List<PVPSkill>();

        [ProtoMember(6, Name = @"equips")]
        public List<PVPEquip> equips { get; } = new List<PVPEquip>();

        [ProtoMember(7, Name = @"pro")]
        public List<PVPProperty> pro { get; } = new List<PVPProperty>();

        [ProtoMember(8, Name = @"item")]
        public List<PVPProperty> item { get; } = new List<PVPProperty>();

        [ProtoMember(9, Name = @"headPro")]
        public List<PVPProperty> headPro { get; } = new List<PVPProperty>();

        [ProtoMember(10, Name = @"strengthenPro")]
        public List<PVPProperty> strengthenPro { get; } = new List<PVPProperty>();

        /// <summary>
        /// Unknown fields are kept here when a message is read.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
