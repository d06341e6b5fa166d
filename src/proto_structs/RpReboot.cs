/*
 * Protobuf-net contract carrying an optional RpData at tag 1 and a required reboot flag at tag 2,
 * plus storage for unknown fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpReboot")]
  public partial class RpReboot : pb::IExtensible {
    public RpReboot() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    private bool _reboot;
    /// <summary>
    /// Required bool, so false is still written; an absent tag 2 leaves the flag at false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reboot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool reboot {
      get { return _reboot; }
      set { _reboot = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
