/*
 * Groups an unsigned amount (tag 1) with a repeated list of Reward messages (tag 2) for
 * protobuf-net.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RewardsInfo")]
    public class RewardsInfo : IExtensible
    {
        private uint _amount;
        /// <summary>
        /// The list is readonly and created up front, so it is never null. Deserialization appends
        /// each incoming Reward to this same instance.
        /// </summary>
        private readonly List<Reward> _rewards = new List<Reward>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="amount", DataFormat=DataFormat.TwosComplement)]
        public uint amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                this._amount = value;
            }
        }

        /// <summary>
        /// There is no setter, so callers fill the existing list. An empty list writes nothing.
        /// </summary>
        [ProtoMember(2, Name="rewards", DataFormat=DataFormat.Default)]
        public List<Reward> rewards
        {
            get
            {
                return this._rewards;
            }
        }
    }
}
