/*
 * Declares protobuf-net message contracts for map treasures, mass marches and their members, march
 * jobs and teams, a two-field coordinate, and phone-number requests with a binding reply. The
 * classes hold data only and have no logic of their own. The serializer uses each ProtoMember tag
 * to map a property to a numbered wire field, builds instances through the public parameterless
 * constructors, sets scalar properties, and appends repeated entries into the getter-only lists.
 * Messages nest: MassMarchInfo and MassMarchMemberList hold MassMarchMember entries, and each
 * entry refers to a MarchPlayerInfo, a MarchTeam with its General list, and an optional JobParams.
 * Every class keeps an extension object, so fields under tags it does not map are kept rather than
 * dropped.
 */
namespace proto_structs
{
  /// <summary>
  /// The ProtoContract Name is the schema message name, and tags 1 to 17 identify fields on the
  /// wire. Renaming a C# property leaves the bytes unchanged. Changing or reusing a tag number
  /// breaks exchange with peers that use the existing numbering.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapTreasure")]
  public class MapTreasure : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Scalars start at their CLR defaults and strings start as null. Deserialization begins from
    /// this state and overwrites only the fields present in the input.
    /// </summary>
    public MapTreasure() {}
    
    private string _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"id")]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _x;
    /// <summary>
    /// TwosComplement sends this uint as a plain varint: 127 takes one byte and 128 takes two.
    /// Because the member is required, protobuf-net writes it even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"x")]
    public uint x
    {
      get { return _x; }
      set { _x = value; }
    }
    private uint _y;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"y")]
    public uint y
    {
      get { return _y; }
      set { _y = value; }
    }
    private int _tid;
    /// <summary>
    /// For an int, TwosComplement means a negative value is sign-extended to 64 bits and always
    /// costs ten bytes. Switching to another format changes the bytes, so both sides must use the
    /// same one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"tid")]
    public int tid
    {
      get { return _tid; }
      set { _tid = value; }
    }
    private long _createdAt;
    /// <summary>
    /// A long is also varint-encoded here. Any value up to 2^63-1 fits, and any negative value
    /// takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"createdAt")]
    public long createdAt
    {
      get { return _createdAt; }
      set { _createdAt = value; }
    }
    private long _takenAt;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"takenAt")]
    public long takenAt
    {
      get { return _takenAt; }
      set { _takenAt = value; }
    }
    private string _pid;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"pid")]
    public string pid
    {
      get { return _pid; }
      set { _pid = value; }
    }
    private int _attackTimes;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"attackTimes")]
    public int attackTimes
    {
      get { return _attackTimes; }
      set { _attackTimes = value; }
    }
    private string _playerName;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"playerName")]
    public string playerName
    {
      get { return _playerName; }
      set { _playerName = value; }
    }
    private uint _playerLevel;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"playerLevel")]
    public uint playerLevel
    {
      get { return _playerLevel; }
      set { _playerLevel = value; }
    }
    private string _playerIcon;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"playerIcon")]
    public string playerIcon
    {
      get { return _playerIcon; }
      set { _playerIcon = value; }
    }
    private CampType _playerCamp;
    /// <summary>
    /// An enum is sent as the varint of its underlying integer, so renumbering a CampType member
    /// changes what peers decode for the same byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"playerCamp")]
    public CampType playerCamp
    {
      get { return _playerCamp; }
      set { _playerCamp = value; }
    }
    private string _allianceTag;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"allianceTag")]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }
    private string _allianceName;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"allianceName")]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }
    private string _allianceFlag;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"allianceFlag")]
    public string allianceFlag
    {
      get { return _allianceFlag; }
      set { _allianceFlag = value; }
    }
    private TreasureStatus _status;
    /// <summary>
    /// Being required, status is written even when it holds the zero-valued TreasureStatus. An
    /// instance whose status was never set still sends a value, and receivers see it as zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"status")]
    public TreasureStatus status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// The list is readonly and created up front, so it is never null. During decoding protobuf-net
    /// appends each repeated entry to this same instance. Because there is no setter, callers fill
    /// it with Add rather than by assignment. An empty list writes nothing, and receivers then see
    /// zero entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _hijackPlayerIds = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(17, Name=@"hijackPlayerIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> hijackPlayerIds
    {
      get { return _hijackPlayerIds; }
    }
  
    /// <summary>
    /// Holds fields whose tags this class does not map, so they survive a decode-then-encode round
    /// trip. It stays null until the serializer or a caller asks for it with createIfMissing set to
    /// true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Implemented explicitly, so it is reachable only through an IExtensible reference.
    /// Extensible.GetExtensionObject creates the store through the ref field when createIfMissing
    /// is true; otherwise it returns the current value, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps one repeated field at tag 1, giving a member list its own message type. Its bytes do not
  /// line up with MassMarchInfo, which carries the same kind of entries at tag 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MassMarchMemberList")]
  public class MassMarchMemberList : global::ProtoBuf.IExtensible
  {
    public MassMarchMemberList() {}
    
    /// <summary>
    /// Each entry is written as a length-delimited nested message under tag 1. The list order is
    /// the order on the wire and the order after decoding.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MassMarchMember> _memberList = new global::System.Collections.Generic.List<MassMarchMember>();
    [global::ProtoBuf.ProtoMember(1, Name=@"memberList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MassMarchMember> memberList
    {
      get { return _memberList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The member list sits at tag 4 between scalar tags. The tag number, not the position in the
  /// source, decides which field a value belongs to.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MassMarchInfo")]
  public class MassMarchInfo : global::ProtoBuf.IExtensible
  {
    public MassMarchInfo() {}
    
    private long _endAt;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endAt")]
    public long endAt
    {
      get { return _endAt; }
      set { _endAt = value; }
    }
    private uint _targetSentryLvl;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"targetSentryLvl")]
    public uint targetSentryLvl
    {
      get { return _targetSentryLvl; }
      set { _targetSentryLvl = value; }
    }
    private long _totalPower;
    /// <summary>
    /// totalPower is carried exactly as set. Nothing in this class derives it from the power values
    /// of the members' MarchTeam entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"totalPower")]
    public long totalPower
    {
      get { return _totalPower; }
      set { _totalPower = value; }
    }
    private readonly global::System.Collections.Generic.List<MassMarchMember> _memberList = new global::System.Collections.Generic.List<MassMarchMember>();
    /// <summary>
    /// Entries decode in wire order and are appended to this list, which is never replaced.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"memberList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MassMarchMember> memberList
    {
      get { return _memberList; }
    }
  
    private uint _massCenterLvl;
    /// <summary>
    /// massCenterLvl follows the list in the source but keeps its own tag 5. A peer that only knows
    /// tags 1 to 4 would place this value in its extension store.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"massCenterLvl")]
    public uint massCenterLvl
    {
      get { return _massCenterLvl; }
      set { _massCenterLvl = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Four required members and one optional. playerInfo and marchTeam are nested messages, encoded
  /// as length-prefixed blocks under tags 1 and 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MassMarchMember")]
  public class MassMarchMember : global::ProtoBuf.IExtensible
  {
    public MassMarchMember() {}
    
    private MarchPlayerInfo _playerInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"playerInfo")]
    public MarchPlayerInfo playerInfo
    {
      get { return _playerInfo; }
      set { _playerInfo = value; }
    }
    private string _marchId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"marchId")]
    public string marchId
    {
      get { return _marchId; }
      set { _marchId = value; }
    }
    private MarchStatus _marchStatus;
    /// <summary>
    /// Sent as the varint of the MarchStatus underlying value and written even when that value is
    /// zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"marchStatus")]
    public MarchStatus marchStatus
    {
      get { return _marchStatus; }
      set { _marchStatus = value; }
    }
    private MarchTeam _marchTeam;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"marchTeam")]
    public MarchTeam marchTeam
    {
      get { return _marchTeam; }
      set { _marchTeam = value; }
    }
    private JobParams _jobParams;
    /// <summary>
    /// This member is optional with a null default, so protobuf-net omits it while jobParams is
    /// unset. After decoding a message without tag 5 the property stays null, so callers must check
    /// it before reading startAt or endAt.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"jobParams")]
    [global::System.ComponentModel.DefaultValue(default(JobParams))]
    public JobParams jobParams
    {
      get { return _jobParams; }
      set { _jobParams = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// startAt is optional, while endAt and duration are required. Nothing here checks that endAt
  /// equals startAt plus duration, so all three values are carried exactly as set.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"JobParams")]
  public class JobParams : global::ProtoBuf.IExtensible
  {
    public JobParams() {}
    
    /// <summary>
    /// The initializer and DefaultValue are both zero, so a zero startAt is not written and a
    /// missing field decodes back to zero. On the wire the two cases cannot be told apart.
    /// </summary>
    private ulong _startAt = default(ulong);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"startAt")]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong startAt
    {
      get { return _startAt; }
      set { _startAt = value; }
    }
    private ulong _endAt;
    /// <summary>
    /// A ulong varint takes up to ten bytes. For example, 1,000,000 needs 20 bits, and at 7 bits
    /// per byte that is three bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endAt")]
    public ulong endAt
    {
      get { return _endAt; }
      set { _endAt = value; }
    }
    private ulong _duration;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"duration")]
    public ulong duration
    {
      get { return _duration; }
      set { _duration = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Only tags 1 and 6 are mapped. Any fields received under tags 2 to 5 end up in the extension
  /// object instead of in properties.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MarchPlayerInfo")]
  public class MarchPlayerInfo : global::ProtoBuf.IExtensible
  {
    public MarchPlayerInfo() {}
    
    private RpPlayerInfo _rpPlayerInfo;
    /// <summary>
    /// A nested message written as a length-prefixed block under tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"rpPlayerInfo")]
    public RpPlayerInfo rpPlayerInfo
    {
      get { return _rpPlayerInfo; }
      set { _rpPlayerInfo = value; }
    }
    /// <summary>
    /// string.Empty matches DefaultValue(""), so an unset team id is not written. A message without
    /// tag 6 leaves the property as an empty string rather than null.
    /// </summary>
    private string _marchTeamId = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"marchTeamId")]
    [global::System.ComponentModel.DefaultValue("")]
    public string marchTeamId
    {
      get { return _marchTeamId; }
      set { _marchTeamId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both members are required uint varints, so even zeros are written. A Coord holding 0 and 0
  /// encodes to four bytes: a tag byte and a value byte for each field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Coord")]
  public class Coord : global::ProtoBuf.IExtensible
  {
    public Coord() {}
    
    private uint _x;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"x")]
    public uint x
    {
      get { return _x; }
      set { _x = value; }
    }
    private uint _y;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"y")]
    public uint y
    {
      get { return _y; }
      set { _y = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// duration is a uint while endAt is a ulong, unlike JobParams, where both are ulong. A duration
  /// above 4,294,967,295 cannot be held in this message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MarchJob")]
  public class MarchJob : global::ProtoBuf.IExtensible
  {
    public MarchJob() {}
    
    private string _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"id")]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _playerId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"playerId")]
    public string playerId
    {
      get { return _playerId; }
      set { _playerId = value; }
    }
    private ulong _endAt;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"endAt")]
    public ulong endAt
    {
      get { return _endAt; }
      set { _endAt = value; }
    }
    private uint _duration;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"duration")]
    public uint duration
    {
      get { return _duration; }
      set { _duration = value; }
    }
    private string _marchId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"marchId")]
    public string marchId
    {
      get { return _marchId; }
      set { _marchId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Nine required scalars plus the repeated generalList at tag 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MarchTeam")]
  public class MarchTeam : global::ProtoBuf.IExtensible
  {
    public MarchTeam() {}
    
    private string _marchTeamId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"marchTeamId")]
    public string marchTeamId
    {
      get { return _marchTeamId; }
      set { _marchTeamId = value; }
    }
    private string _cityId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"cityId")]
    public string cityId
    {
      get { return _cityId; }
      set { _cityId = value; }
    }
    private MarchTeamStatus _status;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"status")]
    public MarchTeamStatus status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// General entries are nested messages, appended in wire order during decoding. The list itself
    /// is never replaced, only added to.
    /// </summary>
    private readonly global::System.Collections.Generic.List<General> _generalList = new global::System.Collections.Generic.List<General>();
    [global::ProtoBuf.ProtoMember(4, Name=@"generalList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<General> generalList
    {
      get { return _generalList; }
    }
  
    private ulong _power;
    /// <summary>
    /// power, load and speed are ulong varints. A value below 128 costs one byte and the largest
    /// costs ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"power")]
    public ulong power
    {
      get { return _power; }
      set { _power = value; }
    }
    private ulong _load;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"load")]
    public ulong load
    {
      get { return _load; }
      set { _load = value; }
    }
    private ulong _speed;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"speed")]
    public ulong speed
    {
      get { return _speed; }
      set { _speed = value; }
    }
    private uint _position;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"position")]
    public uint position
    {
      get { return _position; }
      set { _position = value; }
    }
    private bool _autoRefill;
    /// <summary>
    /// A bool is written as a one-byte varint, 0 or 1. Being required, it is written even when
    /// false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"autoRefill")]
    public bool autoRefill
    {
      get { return _autoRefill; }
      set { _autoRefill = value; }
    }
    private double _gatherSpeedEffect;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"gatherSpeedEffect")]
    public double gatherSpeedEffect
    {
      get { return _gatherSpeedEffect; }
      set { _gatherSpeedEffect = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Pairs a nested RqData at tag 1 with the phone number at tag 2. The string is written as
  /// length-prefixed UTF-8.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSendSMS")]
  public class RqSendSMS : global::ProtoBuf.IExtensible
  {
    public RqSendSMS() {}
    
    private RqData _rqData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"rqData")]
    public RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    private string _phoneNumber;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"phoneNumber")]
    public string phoneNumber
    {
      get { return _phoneNumber; }
      set { _phoneNumber = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same layout as RqSendSMS for tag 1, but the phone number moves to tag 3 and checkCode takes
  /// tag 2. Decoding one message as the other would read checkCode as phoneNumber.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqValidateMobile")]
  public class RqValidateMobile : global::ProtoBuf.IExtensible
  {
    public RqValidateMobile() {}
    
    private RqData _rqData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"rqData")]
    public RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    private string _checkCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"checkCode")]
    public string checkCode
    {
      get { return _checkCode; }
      set { _checkCode = value; }
    }
    private string _phoneNumber;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"phoneNumber")]
    public string phoneNumber
    {
      get { return _phoneNumber; }
      set { _phoneNumber = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Only status and expireat are required. rpData is omitted when null and phoneNumber when empty,
  /// so a reply can carry just those two required fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpMobileBinding")]
  public class RpMobileBinding : global::ProtoBuf.IExtensible
  {
    public RpMobileBinding() {}
    
    private RpData _rpData;
    /// <summary>
    /// The DefaultValue is null, so an unset rpData writes nothing, and a reply without tag 1
    /// leaves the property null for callers to check.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"rpData")]
    [global::System.ComponentModel.DefaultValue(default(RpData))]
    public RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// string.Empty matches DefaultValue(""), so an unset number is not written. A reply without
    /// tag 2 decodes to an empty string rather than null.
    /// </summary>
    private string _phoneNumber = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, DataFormat = global::ProtoBuf.DataFormat.Default, Name=@"phoneNumber")]
    [global::System.ComponentModel.DefaultValue("")]
    public string phoneNumber
    {
      get { return _phoneNumber; }
      set { _phoneNumber = value; }
    }
    private MobileBindingStatus _status;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"status")]
    public MobileBindingStatus status
    {
      get { return _status; }
      set { _status = value; }
    }
    private long _expireat;
    /// <summary>
    /// expireat is a signed long, unlike the ulong times in JobParams and MarchJob. A negative
    /// value is representable here and costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, DataFormat = global::ProtoBuf.DataFormat.TwosComplement, Name=@"expireat")]
    public long expireat
    {
      get { return _expireat; }
      set { _expireat = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
