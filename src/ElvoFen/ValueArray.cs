using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"ValueArray")]
    [System.Serializable]
    public class ValueArray : IExtensible
    {
        [ProtoMember(1, Name = @"key")]
        public string key { get; set; }

        /// <summary>
        /// Get-only list. value is empty, not null, when the key arrives with no ints.
        /// </summary>
        [ProtoMember(2, Name = @"value")]
        public List<int> value { get; } = new List<int>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
