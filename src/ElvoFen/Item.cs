using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// The wire name "Item" and field numbers 1 to 3 form the contract. Renumbering a member breaks
    /// reading data written under the old number.
    /// </summary>
    [ProtoContract(Name = @"Item")]
    [System.Serializable]
    public class Item : IExtensible
    {
        [ProtoMember(1, Name = @"item")]
        public int item { get; set; }

        [ProtoMember(2, Name = @"type")]
        public int type { get; set; }

        [ProtoMember(3, Name = @"number")]
        public int number { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
