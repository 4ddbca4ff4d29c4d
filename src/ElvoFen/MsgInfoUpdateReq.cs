using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgInfoUpdateReq")]
    [System.Serializable]
    public class MsgInfoUpdateReq : IExtensible
    {
        [ProtoMember(1, Name = @"token")]
        public string token { get; set; }

        [ProtoMember(2, Name = @"version")]
        public string version { get; set; }

        [ProtoMember(3, Name = @"deviceid")]
        public string deviceid { get; set; }

        /// <summary>
        /// The lists start at 4, after the three header strings. MsgInfoGetRep carries the same
        /// list types at 3 through 8, so the numbers do not match across the two.
        /// </summary>
        [ProtoMember(4, Name = @"arrayInfo")]
        public List<ValueArray> arrayInfo { get; } = new List<ValueArray>();

        /// <summary>
        /// Lists are never null. Deserializing appends, so a reused instance keeps its earlier
        /// entries.
        /// </summary>
        [ProtoMember(5, Name = @"boolAryInfo")]
        public List<ValueBoolAry> boolAryInfo { get; } = new List<ValueBoolAry>();

        [ProtoMember(6, Name = @"strAryInfo")]
        public List<ValueStringAry> strAryInfo { get; } = new List<ValueStringAry>();

        [ProtoMember(7, Name = @"intInfo")]
        public List<ValueInt> intInfo { get; } = new List<ValueInt>();

        [ProtoMember(8, Name = @"boolInfo")]
        public List<ValueBool> boolInfo { get; } = new List<ValueBool>();

        [ProtoMember(9, Name = @"stringInfo")]
        public List<ValueString> stringInfo { get; } = new List<ValueString>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
