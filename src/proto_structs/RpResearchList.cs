/*
 * Protobuf-net contract with an optional RpData at tag 1 and a repeated Research list at tag 2.
 * Each entry is a nested name and level message, and the list is exposed through a getter only.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpResearchList")]
  public partial class RpResearchList : pb::IExtensible {
    public RpResearchList() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Built with the object, so it is never null; a repeated deserialization adds to the existing
    /// entries rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Research> _researchList = new global::System.Collections.Generic.List<Research>();
    [global::ProtoBuf.ProtoMember(2, Name=@"researchList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Research> researchList {
      get { return _researchList; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
