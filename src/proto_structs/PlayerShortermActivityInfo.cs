/*
 * A protobuf-net message with a string id, a PlayerShortermActivityType, signed 64-bit start and
 * end times, a name and a repeated list of PlayerShortermRewardInfo sub-messages under tags 1 to
 * 6. Its properties use one-line accessors but behave the same as the expanded ones in the other
 * message classes.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// One of the player's short-term activities: its kind, time and reward tiers (a tier is reached when the
    /// activity record's process comes to its param).
    /// </summary>
    [Serializable, ProtoContract(Name="PlayerShortermActivityInfo")]
    public class PlayerShortermActivityInfo : IExtensible
    {
        private string _id = "";
        private PlayerShortermActivityType _type;
        private long _startTime;
        private long _endTime;
        private string _name = "";
        /// <summary>
        /// The reward list is created once and exposed without a setter, so it is never null and
        /// decoded entries are appended to it.
        /// </summary>
        private readonly List<PlayerShortermRewardInfo> _rewardInfoList = new List<PlayerShortermRewardInfo>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.Default)]
        public string id
        {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// type is marked IsRequired, so protobuf-net writes it even when it holds the enum's zero
        /// value, unlike the optional fields around it.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public PlayerShortermActivityType type
        {
            get { return this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// startTime and endTime are signed longs with no check that endTime comes after startTime;
        /// a negative time would cost ten bytes as a sign-extended varint.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="startTime", DataFormat=DataFormat.TwosComplement)]
        public long startTime
        {
            get { return this._startTime; }
            set { this._startTime = value; }
        }

        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="endTime", DataFormat=DataFormat.TwosComplement)]
        public long endTime
        {
            get { return this._endTime; }
            set { this._endTime = value; }
        }

        [DefaultValue(""), ProtoMember(5, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        [ProtoMember(6, Name="rewardInfoList", DataFormat=DataFormat.Default)]
        public List<PlayerShortermRewardInfo> rewardInfoList
        {
            get { return this._rewardInfoList; }
        }
    }
}
