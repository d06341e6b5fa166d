/*
 * Records one member's hold on a super resource tile as a protobuf-net message; MapSuperResource
 * keeps these in its members list. It holds the player id, name, icon and level; takenAt,
 * expiredAt and startTaken times; a canCollect value; a gather speed effect; the march team id,
 * power and load; and an optional nested MarchTeam. Properties are plain get/set over backing
 * fields, and field numbers 1 to 13 lay them out on the wire.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SuperResourceTileOwner")]
  public class SuperResourceTileOwner : global::ProtoBuf.IExtensible
  {
    public SuperResourceTileOwner() {}
    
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
    /// <summary>
    /// Same-named properties use other field numbers than in ResourceTileOwner. For example,
    /// startTaken is field 7 here and field 11 there, so the two messages cannot be decoded as each
    /// other.
    /// </summary>
    private ulong _startTaken;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"startTaken", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong startTaken
    {
      get { return _startTaken; }
      set { _startTaken = value; }
    }
    private ulong _canCollect;
    /// <summary>
    /// canCollect is a ulong varint with key byte 0x40. Zero is still sent because of IsRequired.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"canCollect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong canCollect
    {
      get { return _canCollect; }
      set { _canCollect = value; }
    }
    private double _gatherSpeedEffect;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"gatherSpeedEffect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double gatherSpeedEffect
    {
      get { return _gatherSpeedEffect; }
      set { _gatherSpeedEffect = value; }
    }
    private string _marchTeamId;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string marchTeamId
    {
      get { return _marchTeamId; }
      set { _marchTeamId = value; }
    }
    private ulong _marchTeamPower;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"marchTeamPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong marchTeamPower
    {
      get { return _marchTeamPower; }
      set { _marchTeamPower = value; }
    }
    private uint _marchTeamLoad;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"marchTeamLoad", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint marchTeamLoad
    {
      get { return _marchTeamLoad; }
      set { _marchTeamLoad = value; }
    }
    /// <summary>
    /// This is an optional nested MarchTeam. It is left out of the output while null and stays null
    /// when field 13 is absent, so code reading it must handle null. When present, it is written as
    /// a length-delimited record under key byte 0x6A.
    /// </summary>
    private MarchTeam _marchTeamInfo = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"marchTeamInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MarchTeam marchTeamInfo
    {
      get { return _marchTeamInfo; }
      set { _marchTeamInfo = value; }
    }
    /// <summary>
    /// Stores unrecognised wire fields so that a decode and re-encode keeps them. The store is
    /// created only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
