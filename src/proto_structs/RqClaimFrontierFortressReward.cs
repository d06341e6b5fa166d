/*
 * Request message for claiming a reward named by a string id, built as a protobuf-net contract.
 * Field 1 carries the shared RqData header and field 2 carries the reward id. Both fields are
 * required, so both are written on every serialization.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqClaimFrontierFortressReward")]
    public class RqClaimFrontierFortressReward : object, IExtensible
    {
        private RqData _rqData;
        private string _rewardId;
        private IExtension extensionObject;

        public RqClaimFrontierFortressReward() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"rewardId", DataFormat = DataFormat.Default)]
        public string rewardId
        {
            get { return _rewardId; }
            set { _rewardId = value; }
        }
        /// <summary>
        /// Gives protobuf-net the store for fields this contract doesn't declare, so they survive a
        /// read and rewrite. With createIfMissing set, the store is created on first use.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
