/*
 * Carries an RpData at tag 1 and the list of Reward entries at tag 2, read and written by
 * protobuf-net.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpRewardList")]
    public class RpRewardList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// This is a fixed list instance that callers add to before serializing. Merging a second
        /// message into the same object appends its rewards after the ones already present.
        /// </summary>
        private readonly List<Reward> _rewards = new List<Reward>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="rpData", DataFormat=DataFormat.Default)]
        public RpData rpData
        {
            get
            {
                return this._rpData;
            }
            set
            {
                this._rpData = value;
            }
        }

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
