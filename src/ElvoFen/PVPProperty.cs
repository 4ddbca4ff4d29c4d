using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// One int key with one int value. A key or value of 0 is not written and decodes as 0.
    /// </summary>
    [ProtoContract(Name = @"PVPProperty")]
    [System.Serializable]
    public class PVPProperty : IExtensible
    {
        [ProtoMember(1, Name = @"key")]
        public int key { get; set; }

        [ProtoMember(2, Name = @"value")]
        public int value { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
