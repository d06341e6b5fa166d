/*
 * Protobuf-net contract pairing a required name string with a required int level; RpResearchList
 * holds a repeated list of these as nested messages.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"Research")]
  public partial class Research : pb::IExtensible {
    public Research() {}
    
    private string _name;
    /// <summary>
    /// No initializer, so a new instance holds null here until it is assigned or filled by
    /// deserialization.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    
    private int _level;
    /// <summary>
    /// TwosComplement varint: a negative level would be encoded in ten bytes, a small positive one
    /// in one or two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level {
      get { return _level; }
      set { _level = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
