/*
 * Describes one march for protobuf-net serialization: the sending player, an optional PvP target,
 * its type and subtype, team, start and end coordinates, status and line model, and optional job,
 * battle and mass-march details, plus a list of alliance territory ids. Every property is a plain
 * wrapper over a private field, and protobuf-net reads and writes them by their member tags.
 * Required members are always written, while optional ones are left out when they equal their
 * declared default. Fields the contract does not map are kept in the IExtensible extension object,
 * so they survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace proto_structs
{
    [Serializable]
    [ProtoContract(Name = "MarchInfo")]
    public class MarchInfo : IExtensible
    {
        private MarchPlayerInfo _playerInfo;
        private MarchPlayerInfo _pvpTargetInfo;
        private string _id;

        private MarchType _marchType;

        private string _marchTeamId;

        private Coord _from;

        private Coord _to;

        private MarchStatus _marchStatus;

        private JobParams _jobParams;
        /// <summary>
        /// Starts as an empty string to match the DefaultValue("") on battleId, so a new instance
        /// does not write field 10 until a real id is set.
        /// </summary>
        private string _battleId = string.Empty;

        private uint _battleOrder;

        private MarchLineModel _marchLineModel;

        private MarchSubType _subMarchType;

        /// <summary>
        /// Created once and never reassigned. Because encampingAllianceTerrIds has only a getter,
        /// protobuf-net adds decoded entries to this existing list rather than replacing it, and
        /// callers change its contents through the list itself.
        /// </summary>
        private readonly List<string> _encampingAllianceTerrIds = new List<string>();

        private PvpTargetType _pvpTargetType;

        private MassMarchInfo _massMarchInfo;

        /// <summary>
        /// IsRequired makes protobuf-net write this member even when its value is the type's
        /// default, unlike the optional members that carry DefaultValue.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "playerInfo", DataFormat = DataFormat.Default)]
        public MarchPlayerInfo playerInfo
        {
            get
            {
                return this._playerInfo;
            }
            set
            {
                this._playerInfo = value;
            }
        }
        /// <summary>
        /// Optional: while null, nothing is written for tag 2, and a message without tag 2 leaves
        /// it null.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = "pvpTargetInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public MarchPlayerInfo pvpTargetInfo
        {
            get
            {
                return this._pvpTargetInfo;
            }
            set
            {
                this._pvpTargetInfo = value;
            }
        }
        [ProtoMember(3, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// TwosComplement writes the enum as a plain varint of its underlying integer value.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = "marchType", DataFormat = DataFormat.TwosComplement)]
        public MarchType marchType
        {
            get
            {
                return this._marchType;
            }
            set
            {
                this._marchType = value;
            }
        }

        [ProtoMember(5, IsRequired = true, Name = "marchTeamId", DataFormat = DataFormat.Default)]
        public string marchTeamId
        {
            get
            {
                return this._marchTeamId;
            }
            set
            {
                this._marchTeamId = value;
            }
        }

        [ProtoMember(6, IsRequired = true, Name = "from", DataFormat = DataFormat.Default)]
        public Coord from
        {
            get
            {
                return this._from;
            }
            set
            {
                this._from = value;
            }
        }

        [ProtoMember(7, IsRequired = true, Name = "to", DataFormat = DataFormat.Default)]
        public Coord to
        {
            get
            {
                return this._to;
            }
            set
            {
                this._to = value;
            }
        }

        [ProtoMember(8, IsRequired = true, Name = "marchStatus", DataFormat = DataFormat.TwosComplement)]
        public MarchStatus marchStatus
        {
            get
            {
                return this._marchStatus;
            }
            set
            {
                this._marchStatus = value;
            }
        }

        [ProtoMember(9, IsRequired = false, Name = "jobParams", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public JobParams jobParams
        {
            get
            {
                return this._jobParams;
            }
            set
            {
                this._jobParams = value;
            }
        }

        [ProtoMember(10, IsRequired = false, Name = "battleId", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string battleId
        {
            get
            {
                return this._battleId;
            }
            set
            {
                this._battleId = value;
            }
        }

        /// <summary>
        /// A value of 0 counts as the default and is not written, and a message without tag 11
        /// leaves it at 0, so 0 and "not sent" cannot be told apart.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name = "battleOrder", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0L)]
        public uint battleOrder
        {
            get
            {
                return this._battleOrder;
            }
            set
            {
                this._battleOrder = value;
            }
        }

        [ProtoMember(12, IsRequired = true, Name = "marchLineModel", DataFormat = DataFormat.TwosComplement)]
        public MarchLineModel marchLineModel
        {
            get
            {
                return this._marchLineModel;
            }
            set
            {
                this._marchLineModel = value;
            }
        }

        [ProtoMember(13, IsRequired = true, Name = "subMarchType", DataFormat = DataFormat.TwosComplement)]
        public MarchSubType subMarchType
        {
            get
            {
                return this._subMarchType;
            }
            set
            {
                this._subMarchType = value;
            }
        }

        /// <summary>
        /// When the value equals PVP_TARGET_TYPE_NONE the field is skipped on write. On read, a
        /// missing tag 14 leaves the value the instance already held.
        /// </summary>
        [DefaultValue(PvpTargetType.PVP_TARGET_TYPE_NONE)]
        [ProtoMember(14, IsRequired = false, Name = "pvpTargetType", DataFormat = DataFormat.TwosComplement)]
        public PvpTargetType pvpTargetType
        {
            get
            {
                return this._pvpTargetType;
            }
            set
            {
                this._pvpTargetType = value;
            }
        }

        [ProtoMember(15, IsRequired = false, Name = "massMarchInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public MassMarchInfo massMarchInfo
        {
            get
            {
                return this._massMarchInfo;
            }
            set
            {
                this._massMarchInfo = value;
            }
        }

        /// <summary>
        /// Repeated field: each string is written as its own tag-16 entry, so an empty list writes
        /// nothing and reading appends entries in the order they arrive.
        /// </summary>
        [ProtoMember(16, Name = "encampingAllianceTerrIds", DataFormat = DataFormat.Default)]
        public List<string> encampingAllianceTerrIds
        {
            get
            {
                return this._encampingAllianceTerrIds;
            }
        }

        /// <summary>
        /// Hands the extension store to protobuf-net's Extensible helper, passing the field by
        /// reference so the helper can create and assign it when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Holds unmapped fields read from a message. It stays null until the Extensible helper
        /// creates it on request.
        /// </summary>
        private IExtension extensionObject;
    }
}
