using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// Carries the same six list types as MsgInfoUpdateReq, but numbered from 3 because result and
    /// url take 1 and 2. The numbers do not match between the two types.
    /// </summary>
    [ProtoContract(Name = @"MsgInfoGetRep")]
    [System.Serializable]
    public class MsgInfoGetRep : IExtensible
    {
        [ProtoMember(1, Name = @"result")]
        public int result { get; set; }

        [ProtoMember(2, Name = @"url")]
        public string url { get; set; }

        /// <summary>
        /// Repeated fields are appended to on deserialize, so merging into a reused instance grows
        /// the lists.
        /// </summary>
        [ProtoMember(3, Name = @"arrayInfo")]
        public List<ValueArray> arrayInfo { get; } = new List<ValueArray>();

        [ProtoMember(4, Name = @"boolAryInfo")]
        public List<ValueBoolAry> boolAryInfo { get; } = new List<ValueBoolAry>();

        [ProtoMember(5, Name = @"strAryInfo")]
        public List<ValueStringAry> strAryInfo { get; } = new List<ValueStringAry>();

        [ProtoMember(6, Name = @"intInfo")]
        public List<ValueInt> intInfo { get; } = new List<ValueInt>();

        [ProtoMember(7, Name = @"boolInfo")]
        public List<ValueBool> boolInfo { get; } = new List<ValueBool>();

        [ProtoMember(8, Name = @"stringInfo")]
        public List<ValueString> stringInfo { get; } = new List<ValueString>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
