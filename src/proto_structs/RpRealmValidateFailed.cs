/*
 * Protobuf-net contract with an optional RpData at tag 1 and two required strings, title and
 * content, at tags 2 and 3; unknown tags are preserved in the extension holder.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpRealmValidateFailed")]
  public partial class RpRealmValidateFailed : pb::IExtensible {
    public RpRealmValidateFailed() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    private string _title;
    /// <summary>
    /// Required with no initializer, so title starts null until it is set or read from a message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string title {
      get { return _title; }
      set { _title = value; }
    }
    
    private string _content;
    /// <summary>
    /// Also required and uninitialized; content starts null independently of title.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content {
      get { return _content; }
      set { _content = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
