/*
 * Holds one city's map entry as a protobuf-net message: owner identity and stats, grid
 * coordinates, alliance details, an optional placed-flag alliance, a list of satellite cities,
 * camp and status enums, and three optional timing and defence numbers. Each value sits in a
 * private field behind a plain property, and the ProtoMember attribute on that property fixes its
 * wire tag, name and encoding. The serializer drives these accessors, so the class has no logic of
 * its own. Unknown tags read from the wire are kept in the extension object, so they are not lost
 * when the message is written again.
 */
namespace proto_structs
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapCity")]
  public class MapCity : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The serializer builds instances through this parameterless constructor and then fills the
    /// members. Until then, the strings are null and the numbers and enums are zero.
    /// </summary>
    public MapCity() {}
    
    private string _id;
    private string _playerId;
    private uint _x;
    private uint _y;
    private string _cityName;
    private string _playerName;
    private ulong _playerPower;
    private uint _playerLevel;
    private string _playerDesc;
    private string _playerIcon;
    private uint _cityLevel;
    private long _defenseUntil;
    private string _allianceId;
    private string _allianceTag;
    private string _allianceName;
    private string _allianceFlag;
    private PlacedFlagAlliance _placedFlagAlliance;
    /// <summary>
    /// The list is readonly and created with the object, so it is never null and its property has
    /// no setter. Deserializing appends items to this same instance, so callers add to it or clear
    /// it rather than replace it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SatelliteCity> _satelliteCities = new global::System.Collections.Generic.List<SatelliteCity>();
    private CampType _camp;
    private CityStatusType _cityStatus;
    /// <summary>
    /// These three start at 0 to match their DefaultValue attributes. Because they are not
    /// required, protobuf-net skips writing any of them whose value equals 0, and a message without
    /// the tag reads back as 0.
    /// </summary>
    private long _recoverAt = default(long);
    private long _maxCityDefenceVal = default(long);
    private long _curCityDefenceVal = default(long);
    /// <summary>
    /// IsRequired makes protobuf-net write this member even when it holds its default value,
    /// instead of omitting it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerId
    {
      get { return _playerId; }
      set { _playerId = value; }
    }
    /// <summary>
    /// TwosComplement encodes the number as a plain varint, not ZigZag. For example, x = 300 takes
    /// two bytes after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint x
    {
      get { return _x; }
      set { _x = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint y
    {
      get { return _y; }
      set { _y = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"cityName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cityName
    {
      get { return _cityName; }
      set { _cityName = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerName
    {
      get { return _playerName; }
      set { _playerName = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"playerPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong playerPower
    {
      get { return _playerPower; }
      set { _playerPower = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"playerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerLevel
    {
      get { return _playerLevel; }
      set { _playerLevel = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"playerDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerDesc
    {
      get { return _playerDesc; }
      set { _playerDesc = value; }
    }
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"playerIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerIcon
    {
      get { return _playerIcon; }
      set { _playerIcon = value; }
    }
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"cityLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cityLevel
    {
      get { return _cityLevel; }
      set { _cityLevel = value; }
    }
    /// <summary>
    /// This is a signed long sent without ZigZag, so any negative value costs the full ten varint
    /// bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"defenseUntil", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long defenseUntil
    {
      get { return _defenseUntil; }
      set { _defenseUntil = value; }
    }
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"allianceFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceFlag
    {
      get { return _allianceFlag; }
      set { _allianceFlag = value; }
    }
    /// <summary>
    /// With DefaultValue(null) and IsRequired false, a null reference is left off the wire. It
    /// stays null after reading a message that lacks tag 17.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(null)]
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"placedFlagAlliance", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlacedFlagAlliance placedFlagAlliance
    {
      get { return _placedFlagAlliance; }
      set { _placedFlagAlliance = value; }
    }
    /// <summary>
    /// This is a repeated field: each element is written under tag 18, and an empty list writes
    /// nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(18, Name=@"satelliteCities", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SatelliteCity> satelliteCities
    {
      get { return _satelliteCities; }
    }
  
    /// <summary>
    /// Enum members with TwosComplement go on the wire as their underlying integer values in varint
    /// form.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CampType camp
    {
      get { return _camp; }
      set { _camp = value; }
    }
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"cityStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CityStatusType cityStatus
    {
      get { return _cityStatus; }
      set { _cityStatus = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"recoverAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long recoverAt
    {
      get { return _recoverAt; }
      set { _recoverAt = value; }
    }
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"maxCityDefenceVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long maxCityDefenceVal
    {
      get { return _maxCityDefenceVal; }
      set { _maxCityDefenceVal = value; }
    }
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"curCityDefenceVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long curCityDefenceVal
    {
      get { return _curCityDefenceVal; }
      set { _curCityDefenceVal = value; }
    }
    /// <summary>
    /// The field starts null. GetExtensionObject only allocates storage when createIfMissing is
    /// true, and it stores the result through the ref so that later calls share the same object.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
