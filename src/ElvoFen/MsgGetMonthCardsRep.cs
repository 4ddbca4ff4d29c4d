using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgGetMonthCardsRep")]
    [System.Serializable]
    public class MsgGetMonthCardsRep : IExtensible
    {
        /// <summary>
        /// Getter-only and created up front, so it is never null. Deserializing appends into it,
        /// and an empty list writes no bytes.
        /// </summary>
        [ProtoMember(1, Name = @"cards")]
        public List<MonthCard> cards { get; } = new List<MonthCard>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
