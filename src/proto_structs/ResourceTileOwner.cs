/*
 * Records one player's hold on a resource tile as a protobuf-net message, nested as the optional
 * owner of MapResource. It holds the player id, name, icon and level; takenAt, expiredAt and
 * startTaken times; the march team's id, power and load; a gather speed effect; the alliance id,
 * tag, name and flag; the player's camp; and the city level. Each property only reads or writes
 * its backing field. The serializer maps the properties by field numbers 1 to 17, which must stay
 * as they are for stored or sent data to keep decoding.
 */
using ProtoBuf;
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResourceTileOwner")]
  public class ResourceTileOwner : global::ProtoBuf.IExtensible
  {
    public ResourceTileOwner() {}
    
    private string _playerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"playerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerId
    {
      get { return _playerId; }
      set { _playerId = value; }
    }
    private string _playerName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerName
    {
      get { return _playerName; }
      set { _playerName = value; }
    }
    private string _playerIcon;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"playerIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerIcon
    {
      get { return _playerIcon; }
      set { _playerIcon = value; }
    }
    private uint _playerLevel;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"playerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint playerLevel
    {
      get { return _playerLevel; }
      set { _playerLevel = value; }
    }
    private ulong _takenAt;
    /// <summary>
    /// takenAt is a ulong here, while MapCityWarCapital.takenAt is a long. For non-negative values
    /// the two varint encodings match byte for byte, so the same number reads back unchanged under
    /// either type. The key byte is 0x28.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"takenAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong takenAt
    {
      get { return _takenAt; }
      set { _takenAt = value; }
    }
    private ulong _expiredAt;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"expiredAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong expiredAt
    {
      get { return _expiredAt; }
      set { _expiredAt = value; }
    }
    private string _marchTeamId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string marchTeamId
    {
      get { return _marchTeamId; }
      set { _marchTeamId = value; }
    }
    private ulong _marchTeamPower;
    /// <summary>
    /// marchTeamPower is a ulong varint in which each byte holds seven bits. For example, a power
    /// of 1,000,000 needs three bytes after the key 0x40.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"marchTeamPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong marchTeamPower
    {
      get { return _marchTeamPower; }
      set { _marchTeamPower = value; }
    }
    private uint _marchTeamLoad;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"marchTeamLoad", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint marchTeamLoad
    {
      get { return _marchTeamLoad; }
      set { _marchTeamLoad = value; }
    }
    private double _gatherSpeedEffect;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"gatherSpeedEffect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double gatherSpeedEffect
    {
      get { return _gatherSpeedEffect; }
      set { _gatherSpeedEffect = value; }
    }
    private ulong _startTaken;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"startTaken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong startTaken
    {
      get { return _startTaken; }
      set { _startTaken = value; }
    }
    private string _allianceId;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
    private string _allianceTag;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }
    private string _allianceName;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }
    private string _allianceFlag;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"allianceFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceFlag
    {
      get { return _allianceFlag; }
      set { _allianceFlag = value; }
    }
    private CampType _playerCamp;
    /// <summary>
    /// Field 16 is the first here whose key no longer fits in one byte: (16 &lt;&lt; 3) | 0 = 128,
    /// which is written as 0x80 0x01. CampType goes out as a varint of its numeric value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"playerCamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public CampType playerCamp
    {
      get { return _playerCamp; }
      set { _playerCamp = value; }
    }
    private uint _cityLevel;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"cityLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cityLevel
    {
      get { return _cityLevel; }
      set { _cityLevel = value; }
    }
    /// <summary>
    /// Holds wire fields with numbers not declared above so that they survive re-encoding. The
    /// store is created only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
