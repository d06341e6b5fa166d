/*
 * Carries one quest's id and status as a protobuf-net message under tags 1 and 2, with unknown
 * tags kept in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="UpgradeLevelQuest")]
    public class UpgradeLevelQuest : IExtensible
    {
        private uint _questId;
        private UpgradeLevelQuestStatus _status;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// A questId of 0 matches the DefaultValue and is not written, so a reader sees 0 both for
        /// an absent id and for a zero id.
        /// </summary>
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

        [ProtoMember(2, IsRequired=false, Name="status", DataFormat=DataFormat.TwosComplement)]
        public UpgradeLevelQuestStatus status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
    }
}
