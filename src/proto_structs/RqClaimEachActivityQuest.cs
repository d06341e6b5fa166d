/*
 * Defines a protobuf-net claim request that identifies a quest by a required string id.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqClaimEachActivityQuest")]
    public partial class RqClaimEachActivityQuest : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// This questId is a string, not a number, and is sent length-delimited under key 0x12.
        /// </summary>
        private string _questId;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"questId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string questId
        {
            get { return _questId; }
            set { _questId = value; }
        }

        /// <summary>
        /// Lets unknown fields survive deserialization and reserialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
