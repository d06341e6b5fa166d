/*
 * Holds one player's camp, identity, alliance membership and title, VIP experience, city
 * coordinates and feats level as a protobuf-net contract, so it can be written to and read from
 * the protobuf wire format. Each public property wraps a private backing field, and the
 * ProtoMember tags 1 to 14 fix each field's number on the wire. The private extension slot lets
 * protobuf-net keep fields that this contract does not declare.
 */
using System;
using ProtoBuf;

namespace proto_structs {
  /// <summary>
  /// Serializable also permits runtime .NET serialization of the backing fields, independent of the
  /// protobuf contract.
  /// </summary>
  [Serializable, ProtoContract(Name="RpPlayerInfo")]
  public class RpPlayerInfo : IExtensible
  {
    private CampType _camp;
    /// <summary>
    /// Every member is marked IsRequired, so protobuf-net writes the field even when it holds its
    /// default value; TwosComplement encodes the enum as a plain varint.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="camp", DataFormat = DataFormat.TwosComplement)]
    public  CampType camp
    {
      get { return _camp; }
      set { _camp = value; }
    }
  
    /// <summary>
    /// Strings use DataFormat.Default, which protobuf encodes as length-prefixed UTF-8.
    /// </summary>
    private string _playerId;
    [ProtoMember(2, IsRequired = true, Name="playerId", DataFormat = DataFormat.Default)]
    public  string playerId
    {
      get { return _playerId; }
      set { _playerId = value; }
    }

    private string _playerName;
    [ProtoMember(3, IsRequired = true, Name="playerName", DataFormat = DataFormat.Default)]
    public  string playerName
    {
      get { return _playerName; }
      set { _playerName = value; }
    }
  
    private string _playerIcon;
    [ProtoMember(4, IsRequired = true, Name="playerIcon", DataFormat = DataFormat.Default)]
    public  string playerIcon
    {
      get { return _playerIcon; }
      set { _playerIcon = value; }
    }
  
    private uint _playerLevel;
    [ProtoMember(5, IsRequired = true, Name="playerLevel", DataFormat = DataFormat.TwosComplement)]
    public  uint playerLevel
    {
      get { return _playerLevel; }
      set { _playerLevel = value; }
    }
  
    private string _allianceId;
    [ProtoMember(6, IsRequired = true, Name="allianceId", DataFormat = DataFormat.Default)]
    public  string allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
  
    private string _allianceName;
    [ProtoMember(7, IsRequired = true, Name="allianceName", DataFormat = DataFormat.Default)]
    public  string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }
  
    private string _allianceFlag;
    [ProtoMember(8, IsRequired = true, Name="allianceFlag", DataFormat = DataFormat.Default)]
    public  string allianceFlag
    {
      get { return _allianceFlag; }
      set { _allianceFlag = value; }
    }
  
    private string _allianceTag;
    [ProtoMember(9, IsRequired = true, Name="allianceTag", DataFormat = DataFormat.Default)]
    public  string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }
  
    private AllianceTitle _allianceTitle;
    [ProtoMember(10, IsRequired = true, Name="allianceTitle", DataFormat = DataFormat.TwosComplement)]
    public  AllianceTitle allianceTitle
    {
      get { return _allianceTitle; }
      set { _allianceTitle = value; }
    }
  
    /// <summary>
    /// A 64-bit unsigned varint, so very large experience values take up to ten bytes on the wire.
    /// </summary>
    private ulong _vipExperience;
    [ProtoMember(11, IsRequired = true, Name="vipExperience", DataFormat = DataFormat.TwosComplement)]
    public  ulong vipExperience
    {
      get { return _vipExperience; }
      set { _vipExperience = value; }
    }
  
    /// <summary>
    /// Coordinates are unsigned varints: a value of 300 encodes in two bytes, while values under
    /// 128 need only one.
    /// </summary>
    private uint  _cityX;
    [ProtoMember(12, IsRequired = true, Name="cityX", DataFormat = DataFormat.TwosComplement)]
    public  uint  cityX
    {
      get { return _cityX; }
      set { _cityX = value; }
    }
  
    private uint  _cityY;
    [ProtoMember(13, IsRequired = true, Name="cityY", DataFormat = DataFormat.TwosComplement)]
    public  uint  cityY
    {
      get { return _cityY; }
      set { _cityY = value; }
    }
  
    private uint  _featsLevel;
    [ProtoMember(14, IsRequired = true, Name="featsLevel", DataFormat = DataFormat.TwosComplement)]
    public  uint  featsLevel
    {
      get { return _featsLevel; }
      set { _featsLevel = value; }
    }
  
    /// <summary>
    /// Starts null; Extensible.GetExtensionObject takes it by ref and creates it only when
    /// createIfMissing is true.
    /// </summary>
    private IExtension extensionObject;
  
    /// <summary>
    /// An explicit interface implementation, so it can only be called through an IExtensible
    /// reference.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  	
}
