using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Field numbers 1 to 4 identify these members on the wire. A property can be renamed, but it
    /// cannot be renumbered.
    /// </summary>
    [ProtoContract(Name = @"MonthCard")]
    [System.Serializable]
    public class MonthCard : IExtensible
    {
        [ProtoMember(1, Name = @"cardType")]
        public int cardType { get; set; }

        [ProtoMember(2, Name = @"haveBuy")]
        public bool haveBuy { get; set; }

        [ProtoMember(3, Name = @"takeToday")]
        public bool takeToday { get; set; }

        /// <summary>
        /// A days value of zero is not written, and it reads back as zero.
        /// </summary>
        [ProtoMember(4, Name = @"days")]
        public int days { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
