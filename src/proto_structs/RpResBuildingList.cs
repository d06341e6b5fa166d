/*
 * Protobuf-net contract with an optional RpData at tag 1 and a repeated ResBuilding list at tag 2.
 * Each ResBuilding is serialized as a nested message, and the list is filled in place during
 * deserialization.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpResBuildingList")]
  public partial class RpResBuildingList : pb::IExtensible {
    public RpResBuildingList() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Readonly list, never null; an empty list writes no tag 2, and reading into a populated
    /// instance appends the new buildings.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ResBuilding> _resBuildingList = new global::System.Collections.Generic.List<ResBuilding>();
    [global::ProtoBuf.ProtoMember(2, Name=@"resBuildingList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResBuilding> resBuildingList {
      get { return _resBuildingList; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
