/*
 * Request message for an operation on a daily kingdom quest, naming the quest by string id and a
 * position. All three fields are required and always written.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqDailyKingdomQuestOperation")]
    public class RqDailyKingdomQuestOperation : object, IExtensible
    {
        private RqData _rqData;
        private string _questId;
        private uint _position;
        private IExtension extensionObject;

        public RqDailyKingdomQuestOperation() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Unlike RqClaimUpgradeLevelQuest, questId here is a string, so it goes out
        /// length-prefixed rather than as a varint.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"questId", DataFormat = DataFormat.Default)]
        public string questId
        {
            get { return _questId; }
            set { _questId = value; }
        }

        /// <summary>
        /// position is an unsigned varint and is written even when 0.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public uint position
        {
            get { return _position; }
            set { _position = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
