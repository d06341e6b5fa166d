/*
 * Defines a protobuf-net claim request that carries rqData and a required string rewardId.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqClaimActivityQuest")]
    public partial class RqClaimActivityQuest : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Written as field 2, length-delimited, in every message.
        /// </summary>
        private string _rewardId;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"rewardId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string rewardId
        {
            get { return _rewardId; }
            set { _rewardId = value; }
        }

        /// <summary>
        /// Kept so that fields outside this contract are not lost when the message is written
        /// again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
