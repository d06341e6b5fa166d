/*
 * Request message that claims an upgrade-level quest by unsigned id, with the RqData header first.
 * It has the same shape as RqClaimQuest except for the property name.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqClaimUpgradeLevelQuest")]
    public class RqClaimUpgradeLevelQuest : object, IExtensible
    {
        private RqData _rqData;
        private uint _questId;
        private IExtension extensionObject;

        public RqClaimUpgradeLevelQuest() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Tag 2 and the name questId define the wire field; renumbering it would make old and new
        /// peers misread each other.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"questId", DataFormat = DataFormat.TwosComplement)]
        public uint questId
        {
            get { return _questId; }
            set { _questId = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
