/*
 * One in-progress quest: an unsigned quest id at tag 1 and a completion count at tag 2. It has no
 * RpData and serves as the element type of RpQuests.onGoingQuests. Each field is left off the wire
 * when it is 0.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpOnGoingQuest")]
    public class RpOnGoingQuest : IExtensible
    {
        private uint _questId;
        private uint _completedCount;
        private IExtension extensionObject;
        /// <summary>
        /// Returns the store for tags this contract does not define, creating it only when asked.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="questId", DataFormat=DataFormat.TwosComplement)]
        public uint questId
        {
            get
            {
                return this._questId;
            }
            set
            {
                this._questId = value;
            }
        }

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="completedCount", DataFormat=DataFormat.TwosComplement)]
        public uint completedCount
        {
            get
            {
                return this._completedCount;
            }
            set
            {
                this._completedCount = value;
            }
        }
    }
}
