/*
 * Defines three protobuf-net message contracts that carry player state between peers: the full
 * record of a player, a summary of a player's profile and combat counters, and one item buff with
 * a start and a duration. Each property is backed by a private field. Each property is mapped to a
 * fixed tag number, and that tag, not the C# name, is what appears on the wire. Fields marked
 * required are always written, even when they hold zero or false. Optional fields are left out
 * whenever they equal their declared default. Each class also keeps unknown tags in a lazily
 * created extension store, so a message read from a newer peer can be written back without losing
 * those fields.
 */
namespace proto_structs {
  /// <summary>
  /// Contract for the full player record. Tags 1 to 34 are its wire identity: renumbering or
  /// reusing one breaks exchange with any peer compiled against the old layout. The Name given here
  /// only names the message in a generated schema and does not change the bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpPlayer")]
  public class RpPlayer : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Nested message at tag 1. It is optional with a null default, so when it is null the tag is
    /// omitted entirely. A reader that finds no tag 1 leaves the field null, so callers must check
    /// it before use.
    /// </summary>
    private RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData")]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    private string _id;
    /// <summary>
    /// Required string. Unlike the optional strings in the detail contract below, it has no
    /// empty-string initializer, so a freshly constructed instance holds null here until it is
    /// assigned.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id")]
    public string id {
      get { return _id; }
      set { _id = value; }
    }

    private string _userId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"userId")]
    public string userId {
      get { return _userId; }
      set { _userId = value; }
    }

    private string _name;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"name")]
    public string name {
      get { return _name; }
      set { _name = value; }
    }

    private string _desc;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"desc")]
    public string desc {
      get { return _desc; }
      set { _desc = value; }
    }

    private uint _level;
    /// <summary>
    /// TwosComplement on an unsigned field gives a plain varint, where small values take fewer
    /// bytes. For example, level 5 encodes in one byte and 300 in two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level {
      get { return _level; }
      set { _level = value; }
    }

    private ulong _exp;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong exp {
      get { return _exp; }
      set { _exp = value; }
    }

    private ulong _power;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong power {
      get { return _power; }
      set { _power = value; }
    }

    private uint _realmId;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"realmId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint realmId {
      get { return _realmId; }
      set { _realmId = value; }
    }

    private ulong _gold;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong gold {
      get { return _gold; }
      set { _gold = value; }
    }

    /// <summary>
    /// Signed 64-bit value written as TwosComplement rather than ZigZag. Non-negative values stay
    /// compact, but any negative value, such as -1, always costs ten bytes on the wire.
    /// </summary>
    private long _shareExp;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"shareExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long shareExp {
      get { return _shareExp; }
      set { _shareExp = value; }
    }

    private CampType _campType;
    /// <summary>
    /// Enum written as its underlying integer under tag 12. Changing an existing member's numeric
    /// value changes what peers read for old data.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"campType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CampType campType {
      get { return _campType; }
      set { _campType = value; }
    }

    private string _icon;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"icon")]
    public string icon {
      get { return _icon; }
      set { _icon = value; }
    }

    private uint _shareSkillPoint;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"shareSkillPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint shareSkillPoint {
      get { return _shareSkillPoint; }
      set { _shareSkillPoint = value; }
    }

    private long _lastSkillPointSpawnAt;
    /// <summary>
    /// One of several signed long time-like fields in this class, alongside lastEnergySpawnAt,
    /// canJoinAllianceAt, createAt and lastTimeFeatsAward. All are required, so a value of 0 is
    /// still sent explicitly rather than being omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"lastSkillPointSpawnAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastSkillPointSpawnAt {
      get { return _lastSkillPointSpawnAt; }
      set { _lastSkillPointSpawnAt = value; }
    }

    private string _allianceId;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"allianceId")]
    public string allianceId {
      get { return _allianceId; }
      set { _allianceId = value; }
    }

    private AllianceTitle _allianceTitle;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"allianceTitle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public AllianceTitle allianceTitle {
      get { return _allianceTitle; }
      set { _allianceTitle = value; }
    }

    private long _growthPoint;
    /// <summary>
    /// Optional with a default of 0. Serializing growthPoint = 0 writes nothing for tag 18, and a
    /// reader that sees no tag 18 keeps 0, so the two cases cannot be told apart on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"growthPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long growthPoint {
      get { return _growthPoint; }
      set { _growthPoint = value; }
    }

    private bool _alreadyJoinedAlliance;
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"alreadyJoinedAlliance")]
    public bool alreadyJoinedAlliance {
      get { return _alreadyJoinedAlliance; }
      set { _alreadyJoinedAlliance = value; }
    }

    private uint _accCounts;
    /// <summary>
    /// Like growthPoint, accCounts is skipped on the wire when it is 0. The reader's value stays 0
    /// because the field has no other initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"accCounts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint accCounts {
      get { return _accCounts; }
      set { _accCounts = value; }
    }

    private bool _claimedAcc;
    /// <summary>
    /// Optional flag with a false default, so only true is ever transmitted. Note that tag 19 in
    /// this same class, alreadyJoinedAlliance, is required and is written in both states.
    /// </summary>
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"claimedAcc")]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool claimedAcc {
      get { return _claimedAcc; }
      set { _claimedAcc = value; }
    }

    private ulong _vipExperience;
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"vipExperience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong vipExperience {
      get { return _vipExperience; }
      set { _vipExperience = value; }
    }

    private uint _nameChangedTimes;
    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"nameChangedTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint nameChangedTimes {
      get { return _nameChangedTimes; }
      set { _nameChangedTimes = value; }
    }

    private uint _energy;
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint energy {
      get { return _energy; }
      set { _energy = value; }
    }

    private long _lastEnergySpawnAt;
    [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"lastEnergySpawnAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastEnergySpawnAt {
      get { return _lastEnergySpawnAt; }
      set { _lastEnergySpawnAt = value; }
    }

    private ulong _playerContributePoints;
    [global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"playerContributePoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong playerContributePoints {
      get { return _playerContributePoints; }
      set { _playerContributePoints = value; }
    }

    private long _canJoinAllianceAt;
    [global::ProtoBuf.ProtoMember(27, IsRequired = true, Name=@"canJoinAllianceAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long canJoinAllianceAt {
      get { return _canJoinAllianceAt; }
      set { _canJoinAllianceAt = value; }
    }

    private long _createAt;
    [global::ProtoBuf.ProtoMember(28, IsRequired = true, Name=@"createAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long createAt {
      get { return _createAt; }
      set { _createAt = value; }
    }

    private uint _feats;
    [global::ProtoBuf.ProtoMember(29, IsRequired = true, Name=@"feats", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint feats {
      get { return _feats; }
      set { _feats = value; }
    }

    private uint _featsLevel;
    [global::ProtoBuf.ProtoMember(30, IsRequired = true, Name=@"featsLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint featsLevel {
      get { return _featsLevel; }
      set { _featsLevel = value; }
    }

    private long _lastTimeFeatsAward;
    [global::ProtoBuf.ProtoMember(31, IsRequired = true, Name=@"lastTimeFeatsAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastTimeFeatsAward {
      get { return _lastTimeFeatsAward; }
      set { _lastTimeFeatsAward = value; }
    }

    private uint _getFeatsToday;
    [global::ProtoBuf.ProtoMember(32, IsRequired = true, Name=@"getFeatsToday", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint getFeatsToday {
      get { return _getFeatsToday; }
      set { _getFeatsToday = value; }
    }

    private uint _tradePortDrawFreeTimes;
    [global::ProtoBuf.ProtoMember(33, IsRequired = true, Name=@"tradePortDrawFreeTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint tradePortDrawFreeTimes {
      get { return _tradePortDrawFreeTimes; }
      set { _tradePortDrawFreeTimes = value; }
    }

    private long _tradePortDrawFreeTimesLastUpdateAt;
    [global::ProtoBuf.ProtoMember(34, IsRequired = true, Name=@"tradePortDrawFreeTimesLastUpdateAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long tradePortDrawFreeTimesLastUpdateAt {
      get { return _tradePortDrawFreeTimesLastUpdateAt; }
      set { _tradePortDrawFreeTimesLastUpdateAt = value; }
    }

    /// <summary>
    /// Storage for fields the contract does not declare. It starts null and is filled in only when
    /// protobuf-net asks for it with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation that delegates to protobuf-net's helper. The helper
    /// allocates the backing store on first demand and passes the field by ref, so the store
    /// created is kept on this instance.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Profile and combat-record contract. Its tags are numbered independently of RpPlayer: playerId
  /// is tag 2 here, while the matching id is tag 2 there. The same idea can also sit at different
  /// tags, such as camp at 19 here versus campType at 12 there.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpPlayerDetailInfo")]
  public class RpPlayerDetailInfo : global::ProtoBuf.IExtensible {
    private RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData")]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// Required string with no initializer, like the identity strings in RpPlayer. It is null on a
    /// new instance until it is set.
    /// </summary>
    private string _playerId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerId")]
    public string playerId {
      get { return _playerId; }
      set { _playerId = value; }
    }

    private string _playerName;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"playerName")]
    public string playerName {
      get { return _playerName; }
      set { _playerName = value; }
    }

    private string _playerIcon;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"playerIcon")]
    public string playerIcon {
      get { return _playerIcon; }
      set { _playerIcon = value; }
    }

    private uint _playerLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"playerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerLevel {
      get { return _playerLevel; }
      set { _playerLevel = value; }
    }

    private ulong _playerExp;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"playerExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong playerExp {
      get { return _playerExp; }
      set { _playerExp = value; }
    }

    private string _allianceId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"allianceId")]
    public string allianceId {
      get { return _allianceId; }
      set { _allianceId = value; }
    }

    /// <summary>
    /// Initialized to string.Empty to match the DefaultValue(""). An empty name is omitted when
    /// writing, and a message without tag 8 still yields "" rather than null after reading, because
    /// the constructor runs before the fields are applied. The same pattern holds for the tag and
    /// flag below.
    /// </summary>
    private string _allianceName = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"allianceName")]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceName {
      get { return _allianceName; }
      set { _allianceName = value; }
    }

    private string _allianceTag = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"allianceTag")]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceTag {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }

    private string _allianceFlag = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"allianceFlag")]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceFlag {
      get { return _allianceFlag; }
      set { _allianceFlag = value; }
    }

    private uint _killTroopCount;
    /// <summary>
    /// The battle counters from tag 11 through tag 17 are required unsigned varints. A player with
    /// no battles still sends each counter explicitly as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"killTroopCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint killTroopCount {
      get { return _killTroopCount; }
      set { _killTroopCount = value; }
    }

    private uint _loseTroopCount;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"loseTroopCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint loseTroopCount {
      get { return _loseTroopCount; }
      set { _loseTroopCount = value; }
    }

    private uint _attackWinTimes;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"attackWinTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint attackWinTimes {
      get { return _attackWinTimes; }
      set { _attackWinTimes = value; }
    }

    private uint _attackLoseTimes;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"attackLoseTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint attackLoseTimes {
      get { return _attackLoseTimes; }
      set { _attackLoseTimes = value; }
    }

    private uint _spyTimes;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"spyTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint spyTimes {
      get { return _spyTimes; }
      set { _spyTimes = value; }
    }

    private uint _defenseWinTimes;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"defenseWinTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint defenseWinTimes {
      get { return _defenseWinTimes; }
      set { _defenseWinTimes = value; }
    }

    private uint _defenseLoseTimes;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"defenseLoseTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint defenseLoseTimes {
      get { return _defenseLoseTimes; }
      set { _defenseLoseTimes = value; }
    }

    private uint _rank;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint rank {
      get { return _rank; }
      set { _rank = value; }
    }

    private CampType _camp;
    /// <summary>
    /// Same enum type as RpPlayer.campType, serialized as its integer value but under tag 19 in
    /// this message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CampType camp {
      get { return _camp; }
      set { _camp = value; }
    }

    private uint _featsLevel;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"featsLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint featsLevel {
      get { return _featsLevel; }
      set { _featsLevel = value; }
    }

    private int _arenaRank;
    /// <summary>
    /// The only signed 32-bit field, and optional with a default of 0, so rank 0 is never written.
    /// A negative rank such as -1 is sign-extended under TwosComplement and takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"arenaRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arenaRank {
      get { return _arenaRank; }
      set { _arenaRank = value; }
    }

    /// <summary>
    /// Per-instance unknown-field store. It behaves as in RpPlayer and stays null until needed.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Single item buff. It has three required signed longs, so all three tags are always written,
  /// even for a buff whose fields are all zero.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerItemBuffInfo")]
  public class PlayerItemBuffInfo : global::ProtoBuf.IExtensible {
    private long _buffid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"buffid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long buffid {
      get { return _buffid; }
      set { _buffid = value; }
    }

    private long _startat;
    /// <summary>
    /// Both startat and duration are plain longs. Nothing here ties them together or computes an
    /// end point; any expiry arithmetic is left to callers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"startat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startat {
      get { return _startat; }
      set { _startat = value; }
    }

    private long _duration;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long duration {
      get { return _duration; }
      set { _duration = value; }
    }
    /// <summary>
    /// Unknown-field store, identical in behaviour to the ones in the two classes above.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
