using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"ValueBoolAry")]
    [System.Serializable]
    public class ValueBoolAry : IExtensible
    {
        [ProtoMember(1, Name = @"key")]
        public string key { get; set; }

        /// <summary>
        /// Repeated field. Every element is written, including false, so order and count survive
        /// the round trip.
        /// </summary>
        [ProtoMember(2, Name = @"value")]
        public List<bool> value { get; } = new List<bool>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
