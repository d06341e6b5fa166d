/*
 * Protobuf-net contract holding an optional RpData at tag 1 and a repeated list of RpReinforceTeam
 * at tag 2. Each element is itself a full RpReinforceTeam message, so its own rpData, team and
 * player are nested inside this one.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpReinforceTeams")]
  public partial class RpReinforceTeams : pb::IExtensible {
    public RpReinforceTeams() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Created with the object and never null; an empty list writes nothing, and a repeated read
    /// appends rather than replaces.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RpReinforceTeam> _teams = new global::System.Collections.Generic.List<RpReinforceTeam>();
    [global::ProtoBuf.ProtoMember(2, Name=@"teams", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RpReinforceTeam> teams {
      get { return _teams; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
