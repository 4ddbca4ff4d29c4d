using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    [ProtoContract(Name = @"MsgActivityListRep")]
    [System.Serializable]
    public class MsgActivityListRep : IExtensible
    {
        /// <summary>
        /// The list is get-only and pre-created, so it is never null. Reading appends into it, and
        /// an empty list writes nothing.
        /// </summary>
        [ProtoMember(1, Name = @"activityList")]
        public List<Activity> activityList { get; } = new List<Activity>();

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
