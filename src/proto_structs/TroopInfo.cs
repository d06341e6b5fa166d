/*
 * A protobuf-net message for one troop entry: two optional string identifiers, a repeated list of
 * UnitGroupInfo messages under tag 3, and three optional unsigned counters. Every scalar member
 * here is optional with a default, so only values that differ from empty or zero reach the wire.
 * Each nested UnitGroupInfo is serialized under its own required-field rules.
 */
using System;
using System.Collections.Generic;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TroopInfo")]
    public class TroopInfo : global::ProtoBuf.IExtensible
    {
        public TroopInfo() { }

        /// <summary>
        /// Starting at string.Empty rather than null matches the DefaultValue attribute. An unset
        /// id is skipped on write and reads back as empty when tag 1 is absent.
        /// </summary>
        private string _player_id = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private string _march_team_id = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"march_team_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string march_team_id
        {
            get { return _march_team_id; }
            set { _march_team_id = value; }
        }

        /// <summary>
        /// The reference is fixed when the instance is created, and entries are added in place.
        /// Deserializing into an existing object appends to whatever the list already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.UnitGroupInfo> _groups = new global::System.Collections.Generic.List<proto_structs.UnitGroupInfo>();
        [global::ProtoBuf.ProtoMember(3, Name = @"groups", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto_structs.UnitGroupInfo> groups
        {
            get { return _groups; }
        }

        private uint _wall_hp;
        /// <summary>
        /// Zero is the default for these three counters. A zero wall_hp, wall_lvl or power is
        /// omitted and cannot be told apart from a missing value on read.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"wall_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint wall_hp
        {
            get { return _wall_hp; }
            set { _wall_hp = value; }
        }

        private uint _wall_lvl;
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"wall_lvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint wall_lvl
        {
            get { return _wall_lvl; }
            set { _wall_lvl = value; }
        }

        private uint _power;
        [global::System.ComponentModel.DefaultValue(default(uint))]
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint power
        {
            get { return _power; }
            set { _power = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
