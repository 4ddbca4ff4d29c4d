using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgAccountClearRep")]
    [System.Serializable]
    public class MsgAccountClearRep : IExtensible
    {
        /// <summary>
        /// Unlike most replies here, result is a bool. Bool and int share the varint wire type.
        /// </summary>
        [ProtoMember(1, Name = @"result")]
        public bool result { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
