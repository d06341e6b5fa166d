/*
 * Protobuf-net contract carrying an optional RpData at tag 1 and a required success flag at tag 2,
 * with unknown fields kept in the extension holder.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpRateReward")]
  public partial class RpRateReward : pb::IExtensible {
    public RpRateReward() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    private bool _success;
    /// <summary>
    /// Required bool, so it is written even when false; a message without tag 2 leaves it at false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success {
      get { return _success; }
      set { _success = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
