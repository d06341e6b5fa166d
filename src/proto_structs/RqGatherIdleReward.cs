/*
 * Request that carries the common header in tag 1 and an IdleRewardType in tag 2. protobuf-net
 * reads and writes both through their tags and stores fields it does not know in the extension
 * object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqGatherIdleReward")]
    public class RqGatherIdleReward : IExtensible
    {
        private RqData _rqData;
        private IdleRewardType _rewardType;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="rqData", DataFormat=DataFormat.Default)]
        public RqData rqData
        {
            get
            {
                return this._rqData;
            }
            set
            {
                this._rqData = value;
            }
        }

        /// <summary>
        /// Encoded with the TwosComplement format as a varint of the value's numeric form; unlike
        /// the string and integer members elsewhere, no DefaultValue is given.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="rewardType", DataFormat=DataFormat.TwosComplement)]
        public IdleRewardType rewardType
        {
            get
            {
                return this._rewardType;
            }
            set
            {
                this._rewardType = value;
            }
        }
    }
}
