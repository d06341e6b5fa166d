/*
 * Protobuf-net contract with an optional RpData at tag 1 and a repeated MarchInfo list at tag 2.
 * The list is exposed through a getter only, so deserialization fills the list created in the
 * field initializer.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpRefreshMarchesInBlock")]
  public partial class RpRefreshMarchesInBlock : pb::IExtensible {
    public RpRefreshMarchesInBlock() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Readonly and never null; an empty list emits no tag 2, and reading into an instance that
    /// already holds marches appends to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MarchInfo> _marchList = new global::System.Collections.Generic.List<MarchInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"marchList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MarchInfo> marchList {
      get { return _marchList; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
