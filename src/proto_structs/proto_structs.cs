/*
 * Defines protobuf-net wire contracts for report, mail attachment and map records, so instances
 * can be turned into Protocol Buffers bytes and read back. Each class is a plain holder: private
 * backing fields behind public properties, with a ProtoMember attribute giving each property its
 * field number, wire format and whether it is written unconditionally. Nested messages such as
 * RpPlayerInfo, HijackInfo, MarchTeam and RpUnitList are embedded by reference and encoded as
 * length-delimited sub-messages. Every class also keeps an extension object, so fields it does not
 * declare survive a read-then-write round trip. No class validates or derives any value; the
 * serializer only copies what callers set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
namespace proto_structs
{
  /// <summary>
  /// Serializable lets the standard .NET serializers handle the type as well, while ProtoContract's
  /// Name sets the message name that protobuf-net uses for this type. Changing a field number here
  /// breaks compatibility with data already encoded under the old number.
  /// </summary>
  [Serializable]
  [ProtoContract(Name="GatherReportContent")]
  public class GatherReportContent : IExtensible
  {
    /// <summary>
    /// Backing fields hold exactly what was set or decoded; no property converts, clamps or
    /// cross-checks them.
    /// </summary>
    private string _marchTeamId;
    private long _startAt;
    private long _endAt;
    private uint _duration;
    private ResourceType _resourceType;
    private uint _resourceLevel;
    private uint _X;
    private uint _Y;
    private HijackInfo _hijackInfo;
    private RpPlayerInfo _playerInfo;
    private uint _fromX;
    private uint _fromY;
    /// <summary>
    /// Holds unknown fields met during deserialization so they are re-emitted on serialization; it
    /// stays null until protobuf-net asks for it with createIfMissing set.
    /// </summary>
    private IExtension extensionObject;
    
    /// <summary>
    /// IsRequired = true makes protobuf-net emit this member even when it holds its type's default,
    /// so a zero or empty value is still present on the wire rather than omitted.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name=@"marchTeamId", DataFormat = DataFormat.Default)]
    public string marchTeamId
    {
      get { return _marchTeamId; }
      set { _marchTeamId = value; }
    }
    /// <summary>
    /// TwosComplement stores the value as a plain varint, not ZigZag, so a negative long such as -1
    /// costs ten bytes while small non-negative values stay short.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name=@"startAt", DataFormat = DataFormat.TwosComplement)]
    public long startAt
    {
      get { return _startAt; }
      set { _startAt = value; }
    }
    [ProtoMember(3, IsRequired = true, Name=@"endAt", DataFormat = DataFormat.TwosComplement)]
    public long endAt
    {
      get { return _endAt; }
      set { _endAt = value; }
    }
    /// <summary>
    /// The duration is stored independently; nothing here checks that it matches endAt minus
    /// startAt.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name=@"duration", DataFormat = DataFormat.TwosComplement)]
    public uint duration
    {
      get { return _duration; }
      set { _duration = value; }
    }
    /// <summary>
    /// The enum is sent as the varint of its underlying numeric value, so renumbering ResourceType
    /// members changes what existing data decodes to.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name=@"resourceType", DataFormat = DataFormat.TwosComplement)]
    public ResourceType resourceType
    {
      get { return _resourceType; }
      set { _resourceType = value; }
    }
    [ProtoMember(6, IsRequired = true, Name=@"resourceLevel", DataFormat = DataFormat.TwosComplement)]
    public uint resourceLevel
    {
      get { return _resourceLevel; }
      set { _resourceLevel = value; }
    }
    /// <summary>
    /// Field 7 with varint wire type gives the key byte (7 &lt;&lt; 3) | 0 = 0x38; a value of 300
    /// then follows as the varint bytes 0xAC 0x02.
    /// </summary>
    [ProtoMember(7, IsRequired = true, Name=@"X", DataFormat = DataFormat.TwosComplement)]
    public uint X
    {
      get { return _X; }
      set { _X = value; }
    }
    [ProtoMember(8, IsRequired = true, Name=@"Y", DataFormat = DataFormat.TwosComplement)]
    public uint Y
    {
      get { return _Y; }
      set { _Y = value; }
    }
    /// <summary>
    /// DataFormat.Default on a class type encodes it as a nested, length-delimited message; here
    /// the key byte is (9 &lt;&lt; 3) | 2 = 0x4A followed by the sub-message's byte length.
    /// </summary>
    [ProtoMember(9, IsRequired = true, Name=@"hijackInfo", DataFormat = DataFormat.Default)]
    public HijackInfo hijackInfo
    {
      get { return _hijackInfo; }
      set { _hijackInfo = value; }
    }
    [ProtoMember(10, IsRequired = true, Name=@"playerInfo", DataFormat = DataFormat.Default)]
    public RpPlayerInfo playerInfo
    {
      get { return _playerInfo; }
      set { _playerInfo = value; }
    }
    [ProtoMember(11, IsRequired = true, Name=@"fromX", DataFormat = DataFormat.TwosComplement)]
    public uint fromX
    {
      get { return _fromX; }
      set { _fromX = value; }
    }
    [ProtoMember(12, IsRequired = true, Name=@"fromY", DataFormat = DataFormat.TwosComplement)]
    public uint fromY
    {
      get { return _fromY; }
      set { _fromY = value; }
    }
    /// <summary>
    /// Explicit implementation hands protobuf-net the shared Extensible helper, which creates the
    /// extension store lazily when createIfMissing is true and otherwise returns whatever is
    /// already held, possibly null.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Unlike the report classes, every member here is optional, so an empty instance serializes to
  /// no fields at all.
  /// </summary>
  [Serializable]
  [ProtoContract(Name="SpyReinforceTeam")]
  public class SpyReinforceTeam : IExtensible
  {
    private ulong _power;
    private RpPlayerInfo _player_info;
    private MarchTeam _team;
    private IExtension extensionObject;
    
    /// <summary>
    /// With IsRequired = false and DefaultValue(0), protobuf-net skips writing a power of 0, and a
    /// reader that finds the field absent leaves it at 0, so zero and missing look the same to the
    /// receiver.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name=@"power", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
    public ulong power
    {
      get { return _power; }
      set { _power = value; }
    }
    /// <summary>
    /// DefaultValue(null) means a null player_info is simply not written, and decoding a message
    /// without field 2 leaves the property null.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"player_info", DataFormat = DataFormat.Default), DefaultValue(null)]
    public RpPlayerInfo player_info
    {
      get { return _player_info; }
      set { _player_info = value; }
    }
    [ProtoMember(3, IsRequired = false, Name=@"team", DataFormat = DataFormat.Default), DefaultValue(null)]
    public MarchTeam team
    {
      get { return _team; }
      set { _team = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Mixes required and optional members: fields 1 to 6 and 11 to 15 are written unconditionally,
  /// while the rest are omitted when they hold their default.
  /// </summary>
  [Serializable]
  [ProtoContract(Name="SpyReportContent")]
  public class SpyReportContent : IExtensible
  {
    /// <summary>
    /// The six resource counts are unsigned 64-bit values, encoded as varints, so they can never be
    /// negative on either side.
    /// </summary>
    private ulong _food;
    private ulong _silver;
    private ulong _wood;
    private ulong _food_can_hijack;
    private ulong _silver_can_hijack;
    private ulong _wood_can_hijack;
    private uint _wall_lvl;
    private ulong _def_power;
    private MarchTeam _def_team;
    private RpPlayerInfo _player_info;
    private uint _X;
    private uint _Y;
    private uint _typ;
    private string _target_name;
    private uint _sentry_lvl;
    /// <summary>
    /// The list is created once and the reference is readonly, so callers and the deserializer fill
    /// the same instance instead of replacing it.
    /// </summary>
    private readonly List<SpyReinforceTeam> _reinforceTeams = new List<SpyReinforceTeam>();
    private int _max_city_defence;
    private int _cur_city_defence;
    private RpUnitList _unit;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"food", DataFormat = DataFormat.TwosComplement)]
    public ulong food
    {
      get { return _food; }
      set { _food = value; }
    }
    [ProtoMember(2, IsRequired = true, Name=@"silver", DataFormat = DataFormat.TwosComplement)]
    public ulong silver
    {
      get { return _silver; }
      set { _silver = value; }
    }
    [ProtoMember(3, IsRequired = true, Name=@"wood", DataFormat = DataFormat.TwosComplement)]
    public ulong wood
    {
      get { return _wood; }
      set { _wood = value; }
    }
    [ProtoMember(4, IsRequired = true, Name=@"food_can_hijack", DataFormat = DataFormat.TwosComplement)]
    public ulong food_can_hijack
    {
      get { return _food_can_hijack; }
      set { _food_can_hijack = value; }
    }
    [ProtoMember(5, IsRequired = true, Name=@"silver_can_hijack", DataFormat = DataFormat.TwosComplement)]
    public ulong silver_can_hijack
    {
      get { return _silver_can_hijack; }
      set { _silver_can_hijack = value; }
    }
    [ProtoMember(6, IsRequired = true, Name=@"wood_can_hijack", DataFormat = DataFormat.TwosComplement)]
    public ulong wood_can_hijack
    {
      get { return _wood_can_hijack; }
      set { _wood_can_hijack = value; }
    }
    /// <summary>
    /// Optional with default 0: a wall level of 0 is never transmitted, so a receiver cannot tell
    /// it from a message that lacked the field.
    /// </summary>
    [ProtoMember(7, IsRequired = false, Name=@"wall_lvl", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
    public uint wall_lvl
    {
      get { return _wall_lvl; }
      set { _wall_lvl = value; }
    }
    [ProtoMember(8, IsRequired = false, Name=@"def_power", DataFormat = DataFormat.TwosComplement), DefaultValue(default(ulong))]
    public ulong def_power
    {
      get { return _def_power; }
      set { _def_power = value; }
    }
    [ProtoMember(9, IsRequired = false, Name=@"def_team", DataFormat = DataFormat.Default), DefaultValue(null)]
    public MarchTeam def_team
    {
      get { return _def_team; }
      set { _def_team = value; }
    }
    [ProtoMember(10, IsRequired = false, Name=@"player_info", DataFormat = DataFormat.Default), DefaultValue(null)]
    public RpPlayerInfo player_info
    {
      get { return _player_info; }
      set { _player_info = value; }
    }
    [ProtoMember(11, IsRequired = true, Name=@"X", DataFormat = DataFormat.TwosComplement)]
    public uint X
    {
      get { return _X; }
      set { _X = value; }
    }
    [ProtoMember(12, IsRequired = true, Name=@"Y", DataFormat = DataFormat.TwosComplement)]
    public uint Y
    {
      get { return _Y; }
      set { _Y = value; }
    }
    [ProtoMember(13, IsRequired = true, Name=@"typ", DataFormat = DataFormat.TwosComplement)]
    public uint typ
    {
      get { return _typ; }
      set { _typ = value; }
    }
    /// <summary>
    /// A null target_name set on an object about to be serialized is not covered by any check here;
    /// what happens then is up to protobuf-net.
    /// </summary>
    [ProtoMember(14, IsRequired = true, Name=@"target_name", DataFormat = DataFormat.Default)]
    public string target_name
    {
      get { return _target_name; }
      set { _target_name = value; }
    }
    [ProtoMember(15, IsRequired = true, Name=@"sentry_lvl", DataFormat = DataFormat.TwosComplement)]
    public uint sentry_lvl
    {
      get { return _sentry_lvl; }
      set { _sentry_lvl = value; }
    }
    /// <summary>
    /// Getter-only, so protobuf-net adds decoded items to the existing list; deserializing into an
    /// object that already holds items appends rather than replaces. Each element is written as its
    /// own field 16 entry, and an empty list writes nothing.
    /// </summary>
    [ProtoMember(16, Name=@"reinforceTeams", DataFormat = DataFormat.Default)]
    public List<SpyReinforceTeam> reinforceTeams
    {
      get { return _reinforceTeams; }
    }
  
    /// <summary>
    /// Signed int with TwosComplement: a negative defence value would use ten bytes on the wire,
    /// and a value of 0 is omitted because it equals the declared default.
    /// </summary>
    [ProtoMember(17, IsRequired = false, Name=@"max_city_defence", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
    public int max_city_defence
    {
      get { return _max_city_defence; }
      set { _max_city_defence = value; }
    }
    [ProtoMember(18, IsRequired = false, Name=@"cur_city_defence", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
    public int cur_city_defence
    {
      get { return _cur_city_defence; }
      set { _cur_city_defence = value; }
    }
    /// <summary>
    /// A null unit list is omitted from output; after decoding, a null here means field 19 was
    /// absent.
    /// </summary>
    [ProtoMember(19, IsRequired = false, Name=@"unit", DataFormat = DataFormat.Default), DefaultValue(null)]
    public RpUnitList unit
    {
      get { return _unit; }
      set { _unit = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Holds a target name, coordinates and an optional player record; only spy_player_info may be
  /// left out of the encoded message.
  /// </summary>
  [Serializable]
  [ProtoContract(Name="SpyedReportContent")]
  public class SpyedReportContent : IExtensible
  {
    private string _target_name;
    private RpPlayerInfo _spy_player_info;
    private uint _X;
    private uint _Y;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"target_name", DataFormat = DataFormat.Default)]
    public string target_name
    {
      get { return _target_name; }
      set { _target_name = value; }
    }
    /// <summary>
    /// Optional sub-message: leaving it null drops field 2 entirely, so readers should expect null.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"spy_player_info", DataFormat = DataFormat.Default), DefaultValue(null)]
    public RpPlayerInfo spy_player_info
    {
      get { return _spy_player_info; }
      set { _spy_player_info = value; }
    }
    [ProtoMember(3, IsRequired = true, Name=@"X", DataFormat = DataFormat.TwosComplement)]
    public uint X
    {
      get { return _X; }
      set { _X = value; }
    }
    [ProtoMember(4, IsRequired = true, Name=@"Y", DataFormat = DataFormat.TwosComplement)]
    public uint Y
    {
      get { return _Y; }
      set { _Y = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Three required fields, so even a quantity of 0 and the first enum value are written
  /// explicitly.
  /// </summary>
  [Serializable]
  [ProtoContract(Name="MailAttachment")]
  public class MailAttachment : IExtensible
  {
    private ItemType _type;
    private string _name;
    private ulong _quantity;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public ItemType type
    {
      get { return _type; }
      set { _type = value; }
    }
    [ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    /// <summary>
    /// Quantity is an unsigned 64-bit varint; values up to 127 take one byte and larger values grow
    /// by one byte per seven bits.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name=@"quantity", DataFormat = DataFormat.TwosComplement)]
    public ulong quantity
    {
      get { return _quantity; }
      set { _quantity = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Shares the field layout of GatherReportContent except that fields 5 and 6 carry tid and
  /// hijackTimes, so the two messages are not interchangeable even where field numbers coincide.
  /// </summary>
  [Serializable]
  [ProtoContract(Name="TreasureReportContent")]
  public class TreasureReportContent : IExtensible
  {
    private string _marchTeamId;
    private long _startAt;
    private long _endAt;
    private uint _duration;
    /// <summary>
    /// tid is a signed int encoded without ZigZag; a negative id is written as a sign-extended
    /// ten-byte varint.
    /// </summary>
    private int _tid;
    private uint _hijackTimes;
    private uint _X;
    private uint _Y;
    private HijackInfo _hijackInfo;
    private RpPlayerInfo _playerInfo;
    private uint _fromX;
    private uint _fromY;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"marchTeamId", DataFormat = DataFormat.Default)]
    public string marchTeamId
    {
      get { return _marchTeamId; }
      set { _marchTeamId = value; }
    }
    [ProtoMember(2, IsRequired = true, Name=@"startAt", DataFormat = DataFormat.TwosComplement)]
    public long startAt
    {
      get { return _startAt; }
      set { _startAt = value; }
    }
    [ProtoMember(3, IsRequired = true, Name=@"endAt", DataFormat = DataFormat.TwosComplement)]
    public long endAt
    {
      get { return _endAt; }
      set { _endAt = value; }
    }
    [ProtoMember(4, IsRequired = true, Name=@"duration", DataFormat = DataFormat.TwosComplement)]
    public uint duration
    {
      get { return _duration; }
      set { _duration = value; }
    }
    [ProtoMember(5, IsRequired = true, Name=@"tid", DataFormat = DataFormat.TwosComplement)]
    public int tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    /// <summary>
    /// Unsigned count sent as a varint; being required, a count of 0 is still written.
    /// </summary>
    [ProtoMember(6, IsRequired = true, Name=@"hijackTimes", DataFormat = DataFormat.TwosComplement)]
    public uint hijackTimes
    {
      get { return _hijackTimes; }
      set { _hijackTimes = value; }
    }
    [ProtoMember(7, IsRequired = true, Name=@"X", DataFormat = DataFormat.TwosComplement)]
    public uint X
    {
      get { return _X; }
      set { _X = value; }
    }
    [ProtoMember(8, IsRequired = true, Name=@"Y", DataFormat = DataFormat.TwosComplement)]
    public uint Y
    {
      get { return _Y; }
      set { _Y = value; }
    }
    [ProtoMember(9, IsRequired = true, Name=@"hijackInfo", DataFormat = DataFormat.Default)]
    public HijackInfo hijackInfo
    {
      get { return _hijackInfo; }
      set { _hijackInfo = value; }
    }
    [ProtoMember(10, IsRequired = true, Name=@"playerInfo", DataFormat = DataFormat.Default)]
    public RpPlayerInfo playerInfo
    {
      get { return _playerInfo; }
      set { _playerInfo = value; }
    }
    [ProtoMember(11, IsRequired = true, Name=@"fromX", DataFormat = DataFormat.TwosComplement)]
    public uint fromX
    {
      get { return _fromX; }
      set { _fromX = value; }
    }
    [ProtoMember(12, IsRequired = true, Name=@"fromY", DataFormat = DataFormat.TwosComplement)]
    public uint fromY
    {
      get { return _fromY; }
      set { _fromY = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Every member is required, so each alliance string and the camp enum appear in every encoded
  /// message even when empty or zero.
  /// </summary>
  [Serializable]
  [ProtoContract(Name="MapAllianceTerritory")]
  public class MapAllianceTerritory : IExtensible
  {
    /// <summary>
    /// Nested AllianceTerritory message written as length-delimited field 1.
    /// </summary>
    private AllianceTerritory _terr;
    private string _allianceId;
    private string _allianceTag;
    private string _allianceName;
    /// <summary>
    /// Stored as a string exactly as given; no format is checked here.
    /// </summary>
    private string _allianceFlag;
    private CampType _campType;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"terr", DataFormat = DataFormat.Default)]
    public AllianceTerritory terr
    {
      get { return _terr; }
      set { _terr = value; }
    }
    [ProtoMember(2, IsRequired = true, Name=@"allianceId", DataFormat = DataFormat.Default)]
    public string allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
    [ProtoMember(3, IsRequired = true, Name=@"allianceTag", DataFormat = DataFormat.Default)]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }
    [ProtoMember(4, IsRequired = true, Name=@"allianceName", DataFormat = DataFormat.Default)]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }
    [ProtoMember(5, IsRequired = true, Name=@"allianceFlag", DataFormat = DataFormat.Default)]
    public string allianceFlag
    {
      get { return _allianceFlag; }
      set { _allianceFlag = value; }
    }
    /// <summary>
    /// CampType goes over the wire as its numeric enum value under field 6.
    /// </summary>
    [ProtoMember(6, IsRequired = true, Name=@"campType", DataFormat = DataFormat.TwosComplement)]
    public CampType campType
    {
      get { return _campType; }
      set { _campType = value; }
    }
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Small record of a string id, a coordinate pair and a signed timestamp-like value, all
  /// required.
  /// </summary>
  [Serializable]
  [ProtoContract(Name="MapBuff")]
  public class MapBuff : IExtensible
  {
    private string _buffId;
    /// <summary>
    /// Lower-case x and y here map to field numbers 2 and 3, unlike the report classes where X and
    /// Y use other numbers.
    /// </summary>
    private uint _x;
    private uint _y;
    private long _createdAt;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name=@"buffId", DataFormat = DataFormat.Default)]
    public string buffId
    {
      get { return _buffId; }
      set { _buffId = value; }
    }
    [ProtoMember(2, IsRequired = true, Name=@"x", DataFormat = DataFormat.TwosComplement)]
    public uint x
    {
      get { return _x; }
      set { _x = value; }
    }
    [ProtoMember(3, IsRequired = true, Name=@"y", DataFormat = DataFormat.TwosComplement)]
    public uint y
    {
      get { return _y; }
      set { _y = value; }
    }
    /// <summary>
    /// Signed long in plain varint form; any negative createdAt encodes to ten bytes.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name=@"createdAt", DataFormat = DataFormat.TwosComplement)]
    public long createdAt
    {
      get { return _createdAt; }
      set { _createdAt = value; }
    }
    /// <summary>
    /// Same lazy extension hookup as the other contracts, keeping unknown MapBuff fields for
    /// re-serialization.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
