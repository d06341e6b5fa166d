/*
 * Declares protobuf-net contracts for three messages: General, holding identity strings, level and
 * experience counters, optional unit fields, two upgrade counters and a repeated list of
 * GeneralSkillInfo entries; GeneralSkillInfo, a pair of unsigned numbers; and GeneralInMarchTeam,
 * which repeats the unit fields as required members. Each property wraps one private field.
 * protobuf-net reads and writes each one by the tag in its ProtoMember attribute, not by name or
 * declaration order. Required members are written even when they hold their type's default, while
 * optional members with a DefaultValue are skipped when they equal it. Each class implements
 * IExtensible, so fields with undeclared tags are kept across a read and rewrite.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace proto_structs
{

    /// <summary>
    /// Tags 1 to 5, 10, 11 and 13 are required and tag 12 is repeated. Tags 6 to 9 are optional,
    /// and their defaults match their field initializers, so an omitted value reads back as the
    /// value it had before writing.
    /// </summary>
    [Serializable, ProtoContract(Name=@"General")]
    public class General : IExtensible
    {
        public General() : base()
        {

        }
        private string _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _cityId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"cityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cityId
        {
            get { return _cityId; }
            set { _cityId = value; }
        }

        private string _name;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _level = default(int);
        /// <summary>
        /// TwosComplement writes a plain varint: a level of 300 becomes the two bytes 0xAC 0x02,
        /// while any negative value takes ten bytes because the sign is not zigzag-folded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private long _curexp = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"curexp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long curexp
        {
            get { return _curexp; }
            set { _curexp = value; }
        }

        /// <summary>
        /// The initializer matches the DefaultValue of "". An empty unitType is left out on write,
        /// and the reader then keeps the initial empty string, so the value comes back unchanged.
        /// If the two disagreed, an omitted field would read back as a different value.
        /// </summary>
        private string _unitType = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"unitType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unitType
        {
            get { return _unitType; }
            set { _unitType = value; }
        }

        /// <summary>
        /// A unitQty of 0 equals its DefaultValue and is not written, so a reader cannot tell 0
        /// from an absent field.
        /// </summary>
        private ulong _unitQty = default(ulong);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"unitQty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong unitQty
        {
            get { return _unitQty; }
            set { _unitQty = value; }
        }

        private int _unitLevel = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"unitLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int unitLevel
        {
            get { return _unitLevel; }
            set { _unitLevel = value; }
        }

        /// <summary>
        /// This is an int here but a uint in GeneralInMarchTeam, so copying between the two needs
        /// an explicit conversion.
        /// </summary>
        private int _teamPosition = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"teamPosition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamPosition
        {
            get { return _teamPosition; }
            set { _teamPosition = value; }
        }

        /// <summary>
        /// Tags 10 and 11 are required again, so zero counts are still written, each value as the
        /// single byte 0x00.
        /// </summary>
        private int _enhanseTimes = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"enhanseTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int enhanseTimes
        {
            get { return _enhanseTimes; }
            set { _enhanseTimes = value; }
        }

        private int _evolveTimes = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"evolveTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int evolveTimes
        {
            get { return _evolveTimes; }
            set { _evolveTimes = value; }
        }

        /// <summary>
        /// The list is readonly and has no setter, so protobuf-net fills it through the getter,
        /// appending one GeneralSkillInfo per tag-12 entry; an empty list writes nothing.
        /// Deserializing into an instance that already holds entries adds to them rather than
        /// replacing them.
        /// </summary>
        private readonly List<GeneralSkillInfo> _skillInfos = new List<GeneralSkillInfo>();
        [global::ProtoBuf.ProtoMember(12, Name = @"skillInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<GeneralSkillInfo> skillInfos
        {
            get { return _skillInfos; }
        }

        private uint _finalLeaderShip = default(uint);
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"finalLeaderShip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint finalLeaderShip
        {
            get { return _finalLeaderShip; }
            set { _finalLeaderShip = value; }
        }
        /// <summary>
        /// Holds fields read with tags this class does not declare. Extensible.GetExtensionObject
        /// creates it on first need only when createIfMissing is true, and its contents are written
        /// back out on serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name=@"GeneralSkillInfo")]
    public class GeneralSkillInfo : IExtensible
    {
        public GeneralSkillInfo() : base()
        {

        }
        /// <summary>
        /// Both members of GeneralSkillInfo are required unsigned varints, so a pos of 0 is still
        /// written.
        /// </summary>
        private uint _pos = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private uint _level = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Unlike General, every member here is required, including the unit fields that General marks
    /// optional.
    /// </summary>
    [Serializable, ProtoContract(Name=@"GeneralInMarchTeam")]
    public class GeneralInMarchTeam : IExtensible
    {
        public GeneralInMarchTeam() : base()
        {

        }
        private string _generalId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"generalId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string generalId
        {
            get { return _generalId; }
            set { _generalId = value; }
        }

        /// <summary>
        /// Having no initializer, unitType is null on a new instance, unlike the empty-string start
        /// in General.
        /// </summary>
        private string _unitType;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"unitType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string unitType
        {
            get { return _unitType; }
            set { _unitType = value; }
        }

        private ulong _unitQty = default(ulong);
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"unitQty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong unitQty
        {
            get { return _unitQty; }
            set { _unitQty = value; }
        }

        private int _unitLevel = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"unitLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unitLevel
        {
            get { return _unitLevel; }
            set { _unitLevel = value; }
        }

        private uint _teamPosition = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"teamPosition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint teamPosition
        {
            get { return _teamPosition; }
            set { _teamPosition = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
