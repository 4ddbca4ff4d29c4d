using ProtoBuf;
using System.Collections.Generic;
#pragma warning disable CS1591, CS0612, NS1591

namespace ElvoFen
{
    /// <summary>
    /// The ProtoMember numbers are the wire field numbers. Changing or reusing one breaks messages
    /// encoded with the other side's layout.
    /// </summary>
    [ProtoContract(Name = @"Activity")]
    [System.Serializable]
    public class Activity : IExtensible
    {
        [ProtoMember(1, Name = @"activityId")]
        public int activityId { get; set; }

        [ProtoMember(2, Name = @"type")]
        public int type { get; set; }

        [ProtoMember(3, Name = @"title")]
        public string title { get; set; }

        [ProtoMember(4, Name = @"content")]
        public string content { get; set; }

        /// <summary>
        /// Start and end times arrive as strings, in whatever format the sender uses.
        /// </summary>
        [ProtoMember(5, Name = @"startTime")]
        public string startTime { get; set; }

        [ProtoMember(6, Name = @"endTime")]
        public string endTime { get; set; }

        [ProtoMember(7, Name = @"drawed")]
        public bool drawed { get; set; }

        /// <summary>
        /// Fields the contract does not know are kept here instead of being dropped.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
         => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, NS1591
