using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgNoticesRep")]
    [System.Serializable]
    public class MsgNoticesRep : IExtensible
    {
        [ProtoMember(1, Name = @"notices")]
        public string notices { get; set; }

        /// <summary>
        /// Carried as a string, not a number. Its format is whatever the sender writes.
        /// </summary>
        [ProtoMember(2, Name = @"time")]
        public string time { get; set; }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
