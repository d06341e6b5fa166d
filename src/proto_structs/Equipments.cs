/*
 * Defines protobuf-net message contracts for equipment, fortune wheel and fortress replies. Each
 * class maps its properties to numbered wire tags through ProtoMember attributes. Every
 * Rp-prefixed class, and FortuneWheelInfo, puts an optional rpData in tag 1 and its payload in
 * later tags. The other classes sit inside those as list entries or single fields, so one
 * serializer call walks the whole tree. Each class also implements IExtensible and keeps fields it
 * does not recognize in a private extension object, so they survive a read and re-write. No class
 * has logic of its own; all encoding rules come from the attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs
{
    /// <summary>
    /// Reply carrying an optional rpData and a repeated list of EquipmentFragment entries under tag
    /// 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpEquipmentFragmentList")]
    public class RpEquipmentFragmentList : IExtensible
    {
        /// <summary>
        /// Starts null. Being optional with a DefaultValue of null, it is left off the wire while
        /// null. A message read without tag 1 keeps it null, so callers must check before use.
        /// </summary>
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        /// <summary>
        /// Readonly and getter-only, so protobuf-net fills this same instance by appending each
        /// decoded item. Deserializing into an existing object therefore adds to its entries rather
        /// than replacing them. An empty list writes nothing for tag 2.
        /// </summary>
        private readonly List<EquipmentFragment> _list = new List<EquipmentFragment>();
        [ProtoMember(2, Name = @"list", DataFormat = DataFormat.Default)]
        public List<EquipmentFragment> list
        {
            get { return _list; }
        }

        /// <summary>
        /// Stores fields whose tags this contract does not declare. Stays null until protobuf-net
        /// asks for it with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Explicit IExtensible implementation called by protobuf-net.
        /// Extensible.GetExtensionObject creates the store through the ref field on first need and
        /// reuses it on later calls.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pair of two required integers, used as Equipment.baseProperties and as entries of its
    /// randomProperties and specialBuffs lists.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EquipmentProperty")]
    public class EquipmentProperty : IExtensible
    {
        private int _type;
        /// <summary>
        /// Required with TwosComplement, so it is written as a plain varint even when zero. A
        /// negative value takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _id;
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Single equipment record, sent alone in RpEquipmentInfo.info or as an entry of
    /// RpEquipmentList.list. All but one scalar field are required, so their values are written
    /// even when they equal the type default.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Equipment")]
    public class Equipment : IExtensible
    {
        private string _id;
        /// <summary>
        /// Required string with no initializer, so it stays null on a new instance until it is set
        /// or read from the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private bool _isLock;
        [ProtoMember(2, IsRequired = true, Name = @"isLock", DataFormat = DataFormat.Default)]
        public bool isLock
        {
            get { return _isLock; }
            set { _isLock = value; }
        }

        /// <summary>
        /// Long encoded as an unsigned-style varint of its two's-complement bits, so positive
        /// values stay compact and negative ones take ten bytes.
        /// </summary>
        private long _createdAt;
        [ProtoMember(3, IsRequired = true, Name = @"createdAt", DataFormat = DataFormat.TwosComplement)]
        public long createdAt
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }

        private int _quality;
        [ProtoMember(4, IsRequired = true, Name = @"quality", DataFormat = DataFormat.TwosComplement)]
        public int quality
        {
            get { return _quality; }
            set { _quality = value; }
        }

        private int _level;
        [ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _star;
        [ProtoMember(6, IsRequired = true, Name = @"star", DataFormat = DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        /// <summary>
        /// Required bool, written as 0 or 1 on every serialization. Nothing in this class ties its
        /// value to equipedOn; the two are set independently.
        /// </summary>
        private bool _isEquiped;
        [ProtoMember(7, IsRequired = true, Name = @"isEquiped", DataFormat = DataFormat.Default)]
        public bool isEquiped
        {
            get { return _isEquiped; }
            set { _isEquiped = value; }
        }

        /// <summary>
        /// The only optional scalar in Equipment. An empty string equals the DefaultValue and is
        /// not written. When tag 8 is absent on read, the initializer's empty string remains rather
        /// than null.
        /// </summary>
        private string _equipedOn = string.Empty;
        [ProtoMember(8, IsRequired = false, Name = @"equipedOn", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string equipedOn
        {
            get { return _equipedOn; }
            set { _equipedOn = value; }
        }

        /// <summary>
        /// Required nested message with no initializer, so it is null until assigned or decoded.
        /// Its fields are written in their own length-delimited block under tag 9.
        /// </summary>
        private EquipmentProperty _baseProperties;
        [ProtoMember(9, IsRequired = true, Name = @"baseProperties", DataFormat = DataFormat.Default)]
        public EquipmentProperty baseProperties
        {
            get { return _baseProperties; }
            set { _baseProperties = value; }
        }

        /// <summary>
        /// Holds the same element type as specialBuffs. Which list an entry lands in depends only
        /// on its tag, 10 here and 11 there. Both lists append on read, like the other getter-only
        /// lists.
        /// </summary>
        private readonly List<EquipmentProperty> _randomProperties = new List<EquipmentProperty>();
        [ProtoMember(10, Name = @"randomProperties", DataFormat = DataFormat.Default)]
        public List<EquipmentProperty> randomProperties
        {
            get { return _randomProperties; }
        }

        private readonly List<EquipmentProperty> _specialBuffs = new List<EquipmentProperty>();
        [ProtoMember(11, Name = @"specialBuffs", DataFormat = DataFormat.Default)]
        public List<EquipmentProperty> specialBuffs
        {
            get { return _specialBuffs; }
        }

        private int _curExp;
        [ProtoMember(12, IsRequired = true, Name = @"curExp", DataFormat = DataFormat.TwosComplement)]
        public int curExp
        {
            get { return _curExp; }
            set { _curExp = value; }
        }

        /// <summary>
        /// Enum encoded by its numeric value as a varint under tag 13. A number without a matching
        /// enum member still decodes into the underlying integer.
        /// </summary>
        private EquipmentPostion _position;
        [ProtoMember(13, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public EquipmentPostion position
        {
            get { return _position; }
            set { _position = value; }
        }

        private int _smelt;
        [ProtoMember(14, IsRequired = true, Name = @"smelt", DataFormat = DataFormat.TwosComplement)]
        public int smelt
        {
            get { return _smelt; }
            set { _smelt = value; }
        }

        /// <summary>
        /// Unknown-field store for Equipment, created lazily as in the other contracts.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply with an optional rpData, a repeated Equipment list and a required IsNewAdd flag.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpEquipmentList")]
    public class RpEquipmentList : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        private readonly List<Equipment> _list = new List<Equipment>();
        [ProtoMember(2, Name = @"list", DataFormat = DataFormat.Default)]
        public List<Equipment> list
        {
            get { return _list; }
        }

        /// <summary>
        /// Required, so false is still written as a 0 varint rather than omitted.
        /// </summary>
        private bool _IsNewAdd;
        [ProtoMember(3, IsRequired = true, Name = @"IsNewAdd", DataFormat = DataFormat.Default)]
        public bool IsNewAdd
        {
            get { return _IsNewAdd; }
            set { _IsNewAdd = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply wrapping exactly one Equipment under tag 2 instead of a list. A missing tag 2 leaves
    /// info null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpEquipmentInfo")]
    public class RpEquipmentInfo : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        private Equipment _info;
        [ProtoMember(2, IsRequired = true, Name = @"info", DataFormat = DataFormat.Default)]
        public Equipment info
        {
            get { return _info; }
            set { _info = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Error reply: optional rpData, then two required unsigned numbers and a required message
    /// string.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpError")]
    public class RpError : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        private uint _seqNum;
        /// <summary>
        /// A uint with TwosComplement is written as a varint of the unsigned value, so values above
        /// int.MaxValue round-trip unchanged. For example, 4000000000 is decoded back as
        /// 4000000000.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"seqNum", DataFormat = DataFormat.TwosComplement)]
        public uint seqNum
        {
            get { return _seqNum; }
            set { _seqNum = value; }
        }

        private uint _errorId;
        [ProtoMember(3, IsRequired = true, Name = @"errorId", DataFormat = DataFormat.TwosComplement)]
        public uint errorId
        {
            get { return _errorId; }
            set { _errorId = value; }
        }

        /// <summary>
        /// Required string with no initializer; it stays null until set or decoded.
        /// </summary>
        private string _message;
        [ProtoMember(4, IsRequired = true, Name = @"message", DataFormat = DataFormat.Default)]
        public string message
        {
            get { return _message; }
            set { _message = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply with an optional rpData and one required integer level under tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpFortressLevel")]
    public class RpFortressLevel : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        private int _level;
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One slot of a wheel, stored in FortuneWheelInfo.rewards. It pairs an integer position and
    /// rewardType with a nested Reward message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"FortuneWheelReward")]
    public class FortuneWheelReward : IExtensible
    {
        private int _position;
        [ProtoMember(1, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }

        /// <summary>
        /// Required nested message with no initializer, so it is null until assigned or decoded.
        /// </summary>
        private Reward _reward;
        [ProtoMember(2, IsRequired = true, Name = @"reward", DataFormat = DataFormat.Default)]
        public Reward reward
        {
            get { return _reward; }
            set { _reward = value; }
        }

        private int _rewardType;
        [ProtoMember(3, IsRequired = true, Name = @"rewardType", DataFormat = DataFormat.TwosComplement)]
        public int rewardType
        {
            get { return _rewardType; }
            set { _rewardType = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Describes one wheel. It has its own optional rpData even when used as an entry of
    /// RpFortuneWheelInfoList, so each entry may carry one separately from the outer reply.
    /// </summary>
    [Serializable, ProtoContract(Name = @"FortuneWheelInfo")]
    public class FortuneWheelInfo : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        private string _id;
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _name;
        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Required int, written as a varint even when zero. The class applies no range to it.
        /// </summary>
        private int _discountPercent;
        [ProtoMember(4, IsRequired = true, Name = @"discountPercent", DataFormat = DataFormat.TwosComplement)]
        public int discountPercent
        {
            get { return _discountPercent; }
            set { _discountPercent = value; }
        }

        /// <summary>
        /// openAt and closeAt are plain required longs. The class sets no relation between them, so
        /// any ordering has to come from whoever fills them.
        /// </summary>
        private long _openAt;
        [ProtoMember(5, IsRequired = true, Name = @"openAt", DataFormat = DataFormat.TwosComplement)]
        public long openAt
        {
            get { return _openAt; }
            set { _openAt = value; }
        }

        private long _closeAt;
        [ProtoMember(6, IsRequired = true, Name = @"closeAt", DataFormat = DataFormat.TwosComplement)]
        public long closeAt
        {
            get { return _closeAt; }
            set { _closeAt = value; }
        }

        /// <summary>
        /// Required int under tag 7. It shares its name with RpFortuneWheelFreeTimes.freeTimes, but
        /// nothing in this code links the two.
        /// </summary>
        private int _freeTimes;
        [ProtoMember(7, IsRequired = true, Name = @"freeTimes", DataFormat = DataFormat.TwosComplement)]
        public int freeTimes
        {
            get { return _freeTimes; }
            set { _freeTimes = value; }
        }

        private int _costPertime;
        [ProtoMember(8, IsRequired = true, Name = @"costPertime", DataFormat = DataFormat.TwosComplement)]
        public int costPertime
        {
            get { return _costPertime; }
            set { _costPertime = value; }
        }

        /// <summary>
        /// bgImg and heroImg are required strings with no initializer, so both are null until set
        /// or decoded.
        /// </summary>
        private string _bgImg;
        [ProtoMember(9, IsRequired = true, Name = @"bgImg", DataFormat = DataFormat.Default)]
        public string bgImg
        {
            get { return _bgImg; }
            set { _bgImg = value; }
        }

        private string _heroImg;
        [ProtoMember(10, IsRequired = true, Name = @"heroImg", DataFormat = DataFormat.Default)]
        public string heroImg
        {
            get { return _heroImg; }
            set { _heroImg = value; }
        }

        /// <summary>
        /// Rewards append on read like the other getter-only lists. Entries keep wire order, and
        /// nothing here checks for duplicate positions.
        /// </summary>
        private readonly List<FortuneWheelReward> _rewards = new List<FortuneWheelReward>();
        [ProtoMember(11, Name = @"rewards", DataFormat = DataFormat.Default)]
        public List<FortuneWheelReward> rewards
        {
            get { return _rewards; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply with an optional rpData and a repeated FortuneWheelInfo list under tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpFortuneWheelInfoList")]
    public class RpFortuneWheelInfoList : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        private readonly List<FortuneWheelInfo> _list = new List<FortuneWheelInfo>();
        [ProtoMember(2, Name = @"list", DataFormat = DataFormat.Default)]
        public List<FortuneWheelInfo> list
        {
            get { return _list; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply pairing a string id with a freeTimes count. No code here looks the id up against a
    /// FortuneWheelInfo.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpFortuneWheelFreeTimes")]
    public class RpFortuneWheelFreeTimes : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        private string _id;
        [ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _freeTimes;
        [ProtoMember(3, IsRequired = true, Name = @"freeTimes", DataFormat = DataFormat.TwosComplement)]
        public int freeTimes
        {
            get { return _freeTimes; }
            set { _freeTimes = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply with an optional rpData and a list of integers under tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpFortuneWheelDrawResultList")]
    public class RpFortuneWheelDrawResultList : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        /// <summary>
        /// Not marked packed, so each element is written as its own tag-2 varint. For example, [3,
        /// 7, 3] becomes three tag-2 fields decoded back in the same order, duplicate included.
        /// </summary>
        private readonly List<int> _posList = new List<int>();
        [ProtoMember(2, Name = @"posList", DataFormat = DataFormat.TwosComplement)]
        public List<int> posList
        {
            get { return _posList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs a required player name with a required nested Reward. Both are null until set or
    /// decoded.
    /// </summary>
    [Serializable, ProtoContract(Name = @"FortuneWheelBigReward")]
    public class FortuneWheelBigReward : IExtensible
    {
        private string _playerName;
        [ProtoMember(1, IsRequired = true, Name = @"playerName", DataFormat = DataFormat.Default)]
        public string playerName
        {
            get { return _playerName; }
            set { _playerName = value; }
        }

        private Reward _reward;
        [ProtoMember(2, IsRequired = true, Name = @"reward", DataFormat = DataFormat.Default)]
        public Reward reward
        {
            get { return _reward; }
            set { _reward = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply with an optional rpData and a repeated FortuneWheelBigReward list under tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpFortuneWheelBigRewardList")]
    public class RpFortuneWheelBigRewardList : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        /// <summary>
        /// Getter-only list that appends decoded entries and writes nothing when empty.
        /// </summary>
        private readonly List<FortuneWheelBigReward> _list = new List<FortuneWheelBigReward>();
        [ProtoMember(2, Name = @"list", DataFormat = DataFormat.Default)]
        public List<FortuneWheelBigReward> list
        {
            get { return _list; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One side of a fortress match: a CampType, a long power value and a list of FFortressUnit
    /// entries.
    /// </summary>
    [Serializable, ProtoContract(Name = @"FFortressCamp")]
    public class FFortressCamp : IExtensible
    {
        /// <summary>
        /// Enum written as its numeric value in a varint under tag 1.
        /// </summary>
        private CampType _campType;
        [ProtoMember(1, IsRequired = true, Name = @"campType", DataFormat = DataFormat.TwosComplement)]
        public CampType campType
        {
            get { return _campType; }
            set { _campType = value; }
        }

        /// <summary>
        /// Long encoded as a varint; negative values take ten bytes.
        /// </summary>
        private long _power;
        [ProtoMember(2, IsRequired = true, Name = @"power", DataFormat = DataFormat.TwosComplement)]
        public long power
        {
            get { return _power; }
            set { _power = value; }
        }

        /// <summary>
        /// Getter-only, so decoded units are appended to this instance's list and an empty list
        /// writes nothing.
        /// </summary>
        private readonly List<FFortressUnit> _units = new List<FFortressUnit>();
        [ProtoMember(3, Name = @"units", DataFormat = DataFormat.Default)]
        public List<FFortressUnit> units
        {
            get { return _units; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply holding two FFortressCamp sides plus timing, ownership and tile data.
    /// </summary>
    [Serializable, ProtoContract(Name = @"RpFrontierFortressDetails")]
    public class RpFrontierFortressDetails : IExtensible
    {
        private RpData _rpData = null;
        [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        /// <summary>
        /// The two camp fields share one type. Which side a camp represents is fixed only by its
        /// tag, 2 for this field and 3 for defender, so swapping tags would swap the sides on the
        /// wire.
        /// </summary>
        private FFortressCamp _attacker;
        [ProtoMember(2, IsRequired = true, Name = @"attacker", DataFormat = DataFormat.Default)]
        public FFortressCamp attacker
        {
            get { return _attacker; }
            set { _attacker = value; }
        }

        private FFortressCamp _defender;
        [ProtoMember(3, IsRequired = true, Name = @"defender", DataFormat = DataFormat.Default)]
        public FFortressCamp defender
        {
            get { return _defender; }
            set { _defender = value; }
        }

        /// <summary>
        /// lastMatchAt and takenAt are required longs written as varints even when zero. The class
        /// sets no relation between them.
        /// </summary>
        private long _lastMatchAt;
        [ProtoMember(4, IsRequired = true, Name = @"lastMatchAt", DataFormat = DataFormat.TwosComplement)]
        public long lastMatchAt
        {
            get { return _lastMatchAt; }
            set { _lastMatchAt = value; }
        }

        private long _takenAt;
        [ProtoMember(5, IsRequired = true, Name = @"takenAt", DataFormat = DataFormat.TwosComplement)]
        public long takenAt
        {
            get { return _takenAt; }
            set { _takenAt = value; }
        }

        /// <summary>
        /// Enum stored by its numeric value. Nothing here forces it to match the campType of either
        /// side.
        /// </summary>
        private CampType _takenCamp;
        [ProtoMember(6, IsRequired = true, Name = @"takenCamp", DataFormat = DataFormat.TwosComplement)]
        public CampType takenCamp
        {
            get { return _takenCamp; }
            set { _takenCamp = value; }
        }

        /// <summary>
        /// Required string with no initializer, so it stays null until set or decoded.
        /// </summary>
        private string _tileId;
        [ProtoMember(7, IsRequired = true, Name = @"tileId", DataFormat = DataFormat.Default)]
        public string tileId
        {
            get { return _tileId; }
            set { _tileId = value; }
        }

        /// <summary>
        /// Unknown-field store for this reply, created lazily through the IExtensible method below.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
