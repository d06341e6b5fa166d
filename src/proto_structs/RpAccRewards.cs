/*
 * Protobuf-net message combining an RpData sub-message (tag 1), an unsigned month, a subject
 * string, an isTodayClaimed flag and a repeated AccReward list (tag 5). The scalars and the nested
 * message are optional and skipped at their defaults. The list always exists in memory and grows
 * as entries arrive.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpAccRewards")]
    public class RpAccRewards : IExtensible
    {
        private RpData _rpData;
        private uint _month;
        private string _subject = "";
        private bool _isTodayClaimed;
        /// <summary>
        /// The list is readonly with no setter, so the reference never changes. A second
        /// deserialization into the same object adds to the existing entries.
        /// </summary>
        private readonly List<AccReward> _rewardList = new List<AccReward>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// The default is null, so an absent rpData stays null and a null one is not written.
        /// Callers must check it before use.
        /// </summary>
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

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="month", DataFormat=DataFormat.TwosComplement)]
        public uint month
        {
            get
            {
                return this._month;
            }
            set
            {
                this._month = value;
            }
        }

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="subject", DataFormat=DataFormat.Default)]
        public string subject
        {
            get
            {
                return this._subject;
            }
            set
            {
                this._subject = value;
            }
        }

        /// <summary>
        /// A bool is sent as varint 0 or 1. False is the default and is omitted.
        /// </summary>
        [DefaultValue(false), ProtoMember(4, IsRequired=false, Name="isTodayClaimed", DataFormat=DataFormat.TwosComplement)]
        public bool isTodayClaimed
        {
            get
            {
                return this._isTodayClaimed;
            }
            set
            {
                this._isTodayClaimed = value;
            }
        }

        [ProtoMember(5, Name="rewardList", DataFormat=DataFormat.Default)]
        public List<AccReward> rewardList
        {
            get
            {
                return this._rewardList;
            }
        }
    }
}
