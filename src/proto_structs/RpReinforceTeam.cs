/*
 * Protobuf-net contract with an optional RpData at tag 1 and two required nested messages, a
 * MarchTeam and an RpPlayerInfo. RpReinforceTeams holds a repeated list of these, so each instance
 * can carry its own RpData.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpReinforceTeam")]
  public partial class RpReinforceTeam : pb::IExtensible {
    public RpReinforceTeam() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    private MarchTeam _team;
    /// <summary>
    /// Required nested message with no initializer: team is null on a new instance until assigned
    /// or read from tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MarchTeam team {
      get { return _team; }
      set { _team = value; }
    }
    
    private RpPlayerInfo _player;
    /// <summary>
    /// Same rule as team: player starts null and is filled from tag 3 on deserialization.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RpPlayerInfo player {
      get { return _player; }
      set { _player = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
