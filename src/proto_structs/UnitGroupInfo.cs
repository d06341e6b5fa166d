/*
 * A protobuf-net message for one unit group. It holds the unit's name, level, quantity and
 * position, six combat stats, a hero's name, level, evolve and enhance values, a repeated list of
 * GeneralSkillInfo entries, a leadership value, and four optional modifiers. Every scalar from tag
 * 1 to 16 is required and written on each serialization, while tags 17 to 20 are written only when
 * non-zero. TroopInfo stores these messages in its groups list, so a change of tags here changes
 * the layout of every troop message too.
 */
using System;
using System.Collections.Generic;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UnitGroupInfo")]
    public class UnitGroupInfo : global::ProtoBuf.IExtensible
    {
        public UnitGroupInfo() { }

        private string _unit_name;
        /// <summary>
        /// Required strings are not initialized, so a new instance holds null here until it is
        /// assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"unit_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string unit_name
        {
            get { return _unit_name; }
            set { _unit_name = value; }
        }

        private int _unit_level;
        /// <summary>
        /// Signed ints use TwosComplement varints. Small non-negative values take one or two bytes,
        /// but any negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"unit_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unit_level
        {
            get { return _unit_level; }
            set { _unit_level = value; }
        }

        private long _unit_qty;
        /// <summary>
        /// unit_qty is 64-bit, so quantities beyond int range survive the round trip. pos and the
        /// stats below are 32-bit.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"unit_qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long unit_qty
        {
            get { return _unit_qty; }
            set { _unit_qty = value; }
        }

        private int _pos;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private int _attack;
        /// <summary>
        /// attack, defense, life, range, move_speed and attack_speed are all required. Each is sent
        /// even when zero, costing at least two bytes per field per group (one tag byte plus one
        /// value byte).
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int attack
        {
            get { return _attack; }
            set { _attack = value; }
        }

        private int _defense;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"defense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int defense
        {
            get { return _defense; }
            set { _defense = value; }
        }

        private int _life;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"life", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int life
        {
            get { return _life; }
            set { _life = value; }
        }

        private int _range;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"range", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int range
        {
            get { return _range; }
            set { _range = value; }
        }

        private int _move_speed;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"move_speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int move_speed
        {
            get { return _move_speed; }
            set { _move_speed = value; }
        }

        private int _attack_speed;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"attack_speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int attack_speed
        {
            get { return _attack_speed; }
            set { _attack_speed = value; }
        }

        private string _hero_name;
        /// <summary>
        /// The hero fields are required like the unit fields. hero_level, hero_evolve and
        /// hero_enhance are sent even when they are zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"hero_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string hero_name
        {
            get { return _hero_name; }
            set { _hero_name = value; }
        }

        private int _hero_level;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"hero_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int hero_level
        {
            get { return _hero_level; }
            set { _hero_level = value; }
        }

        /// <summary>
        /// The skill list is created with the instance and never replaced. Each GeneralSkillInfo is
        /// written as a nested message under tag 13, and an empty list adds nothing to the output.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.GeneralSkillInfo> _skillInfos = new global::System.Collections.Generic.List<proto_structs.GeneralSkillInfo>();
        [global::ProtoBuf.ProtoMember(13, Name = @"skillInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<proto_structs.GeneralSkillInfo> skillInfos
        {
            get { return _skillInfos; }
        }

        private uint _hero_evolve;
        /// <summary>
        /// hero_evolve, hero_enhance and finalLeaderShip are unsigned, so they encode as plain
        /// varints with no negative-value cost.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"hero_evolve", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint hero_evolve
        {
            get { return _hero_evolve; }
            set { _hero_evolve = value; }
        }

        private uint _hero_enhance;
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"hero_enhance", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint hero_enhance
        {
            get { return _hero_enhance; }
            set { _hero_enhance = value; }
        }


        private uint _finalLeaderShip;
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"finalLeaderShip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint finalLeaderShip
        {
            get { return _finalLeaderShip; }
            set { _finalLeaderShip = value; }
        }


        private int _hit;
        /// <summary>
        /// From tag 17 on, members are optional with a zero default. A zero hit, crit, dodge or
        /// impale is omitted, and a message without these tags reads back as zero.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"hit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int hit
        {
            get { return _hit; }
            set { _hit = value; }
        }

        private int _crit;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"crit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int crit
        {
            get { return _crit; }
            set { _crit = value; }
        }

        private int _dodge;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name = @"dodge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dodge
        {
            get { return _dodge; }
            set { _dodge = value; }
        }

        private int _impale;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"impale", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int impale
        {
            get { return _impale; }
            set { _impale = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps fields whose tags match no member here, so re-serializing a received group does
        /// not drop them. The holder is created only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
