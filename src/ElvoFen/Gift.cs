using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// A gift pack entry. The field numbers are the wire tags and must match the sender's.
    /// </summary>
    [ProtoContract(Name = @"Gift")]
    [System.Serializable]
    public class Gift : IExtensible
    {
        [ProtoMember(1, Name = @"id")]
        public int id { get; set; }

        /// <summary>
        /// Cocospay and iap are separate string fields, filled by the sender for each payment path.
        /// </summary>
        [ProtoMember(2, Name = @"cocospay")]
        public string cocospay { get; set; }

        [ProtoMember(3, Name = @"iap")]
        public string iap { get; set; }

        [ProtoMember(4, Name = @"iconId")]
        public string iconId { get; set; }

        [ProtoMember(5, Name = @"info")]
        public string info { get; set; }

        [ProtoMember(6, Name = @"inhome")]
        public int inhome { get; set; }

        [ProtoMember(7, Name = @"limit")]
        public int limit { get; set; }

        [ProtoMember(8, Name = @"type")]
        public int type { get; set; }

        [ProtoMember(9, Name = @"title")]
        public string title { get; set; }

        [ProtoMember(10, Name = @"effects")]
        public int effects { get; set; }

        [ProtoMember(11, Name = @"mark_type")]
        public int mark_type { get; set; }

        [ProtoMember(12, Name = @"mark_text")]
        public string mark_text { get; set; }

        /// <summary>
        /// TimeEnd is a 64-bit field, unlike the int fields around it.
        /// </summary>
        [ProtoMember(13, Name = @"timeEnd")]
        public long timeEnd { get; set; }

        [ProtoMember(14, Name = @"price_0")]
        public int price_0 { get; set; }

        [ProtoMember(15, Name = @"price_1")]
        public int price_1 { get; set; }

        /// <summary>
        /// The list is get-only and created up front. Reading a message adds to it, so it is never
        /// null.
        /// </summary>
        [ProtoMember(16, Name = @"gift")]
        public List<Item> gift { get; } = new List<Item>();

        /// <summary>
        /// Unknown fields are kept here when a message is read.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
