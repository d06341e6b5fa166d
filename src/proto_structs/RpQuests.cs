/*
 * Quest state: an RpData, a list of completed quest ids at tag 2 and a list of RpOnGoingQuest
 * entries at tag 3. Finished quests are bare uint ids, while ongoing ones are sub-messages that
 * also carry a completion count.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpQuests")]
    public class RpQuests : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The list holds whatever ids the wire held, in order. This class does not reject
        /// duplicates or ids that also appear in onGoingQuests.
        /// </summary>
        private readonly List<uint> _completedQuests = new List<uint>();
        private readonly List<RpOnGoingQuest> _onGoingQuests = new List<RpOnGoingQuest>();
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

        [ProtoMember(2, Name="completedQuests", DataFormat=DataFormat.TwosComplement)]
        public List<uint> completedQuests
        {
            get
            {
                return this._completedQuests;
            }
        }

        [ProtoMember(3, Name="onGoingQuests", DataFormat=DataFormat.Default)]
        public List<RpOnGoingQuest> onGoingQuests
        {
            get
            {
                return this._onGoingQuests;
            }
        }
    }
}
