using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Tags 1 to 9. Extra values are grouped by type into the ValueInt, ValueArray, ValueString and
    /// ValueObject lists.
    /// </summary>
    [ProtoContract(Name = @"MsgUserMonitorReq")]
    [System.Serializable]
    public class MsgUserMonitorReq : IExtensible
    {
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(3, Name = @"channel")]
        public string channel { get; set; }

        [ProtoMember(4, Name = @"uid")]
        public int uid { get; set; }

        [ProtoMember(5, Name = @"deviceid")]
        public string deviceid { get; set; }

        /// <summary>
        /// The four lists are get-only and start empty. Decoding into an existing instance (a
        /// merge) appends to them rather than replacing them.
        /// </summary>
        [ProtoMember(6, Name = @"intInfo")]
        public List<ValueInt> intInfo { get; } = new List<ValueInt>();

        [ProtoMember(7, Name = @"arrayInfo")]
        public List<ValueArray> arrayInfo { get; } = new List<ValueArray>();

        [ProtoMember(8, Name = @"stringInfo")]
        public List<ValueString> stringInfo { get; } = new List<ValueString>();

        [ProtoMember(9, Name = @"objInfo")]
        public List<ValueObject> objInfo { get; } = new List<ValueObject>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
