/*
 * Defines one battle report as a protobuf-net message: a list of Battle entries, attacker and
 * defender coordinates, absentee names, mass march members, endurance figures, territory details
 * and hijack records. Each property is read and written by its tag number, so the tags fix wire
 * compatibility while the C# names can change. Required coordinates always go on the wire.
 * Optional scalars with a DefaultValue are left out when they equal it and come back from their
 * field initializer when absent. Unknown fields are kept so they survive a read and rewrite.
 */
namespace proto_structs {
    [System.Serializable]
    [ProtoBuf.ProtoContractAttribute(Name = @"BattleReportContent")]
    public class BattleReportContent : ProtoBuf.IExtensible
    {
        private uint _attacker_x;
        private uint _attacker_y;
        /// <summary>
        /// The list is created once and has no setter, so deserializing adds decoded Battle items
        /// to this instance instead of replacing it. An absent field leaves it empty rather than
        /// null.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name = @"battleList", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<Battle> battleList { get; } = new System.Collections.Generic.List<Battle>();

        /// <summary>
        /// IsRequired makes the value go on the wire even when it is 0, and TwosComplement sends
        /// the uint as a plain varint; tags 3, 5 and 6 follow the same rule.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"attacker_x", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint attacker_x { get { return _attacker_x; } set { _attacker_x = value; } }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"attacker_y", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint attacker_y { get { return _attacker_y; } set { _attacker_y = value; } }

        [ProtoBuf.ProtoMemberAttribute(4, Name = @"absenteeList", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<string> absenteeList { get; } = new System.Collections.Generic.List<string>();

        private uint _defender_x;
        [ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name = @"defender_x", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint defender_x { get { return _defender_x; } set { _defender_x = value; } }

        private uint _defender_y;
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, Name = @"defender_y", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint defender_y { get { return _defender_y; } set { _defender_y = value; } }

        /// <summary>
        /// The initializer and DefaultValue must agree. False is not written, so a reader rebuilds
        /// it from the initializer, and if the two differed a sent false would read back as the
        /// initializer's value.
        /// </summary>
        private bool _isPlacedFlagFailed = default(bool);
        [ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"isPlacedFlagFailed", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(bool))]
        public bool isPlacedFlagFailed { get { return _isPlacedFlagFailed; } set { _isPlacedFlagFailed = value; } }

        /// <summary>
        /// The enum travels as a varint of its underlying number, and PLACED_FLAG_NONE is skipped
        /// on write and restored by this initializer on read.
        /// </summary>
        private PlacedFlagStatus _placedFlagStatus = PlacedFlagStatus.PLACED_FLAG_NONE;
        [ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"placedFlagStatus", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(PlacedFlagStatus.PLACED_FLAG_NONE)]
        public PlacedFlagStatus placedFlagStatus { get { return _placedFlagStatus; } set { _placedFlagStatus = value; } }

        private int _tid = default(int);
        [ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"tid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int tid { get { return _tid; } set { _tid = value; } }

        /// <summary>
        /// Like battleList, this list and massHijackInfos at tag 16 receive decoded items appended
        /// to the existing instance.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(10, Name = @"massMemberList", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<MassMarchMember> massMemberList { get; } = new System.Collections.Generic.List<MassMarchMember>();

        private int _currEndurance = default(int);
        [ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"currEndurance", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int currEndurance { get { return _currEndurance; } set { _currEndurance = value; } }

        private int _attackEndurance = default(int);
        [ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"attackEndurance", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int attackEndurance { get { return _attackEndurance; } set { _attackEndurance = value; } }

        /// <summary>
        /// Starts as an empty string rather than null, and an empty value is not written, so a
        /// report without territory reads back as an empty string.
        /// </summary>
        private string _territoryType = string.Empty;
        [ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"territoryType", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string territoryType { get { return _territoryType; } set { _territoryType = value; } }

        private string _territoryAllianceTag = string.Empty;
        [ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"territoryAllianceTag", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string territoryAllianceTag { get { return _territoryAllianceTag; } set { _territoryAllianceTag = value; } }

        private int _maxEndurance = default(int);
        [ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = @"maxEndurance", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int maxEndurance { get { return _maxEndurance; } set { _maxEndurance = value; } }

        [ProtoBuf.ProtoMemberAttribute(16, Name = @"massHijackInfos", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<MassHijackInfo> massHijackInfos { get; } = new System.Collections.Generic.List<MassHijackInfo>();

        /// <summary>
        /// Holds fields met during deserialization that have no tag here. GetExtensionObject
        /// creates it only when createIfMissing is true and otherwise returns whatever is stored,
        /// possibly null.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
