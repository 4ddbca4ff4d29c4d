using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgPayAppleRep")]
    [System.Serializable]
    public class MsgPayAppleRep : IExtensible
    {
        [ProtoMember(1, Name = @"result")]
        public int result { get; set; }

        /// <summary>
        /// A reader sees null here whenever the sender left it out, regardless of result.
        /// </summary>
        [ProtoMember(2, Name = @"payCode")]
        public string payCode { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
