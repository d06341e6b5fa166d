/*
 * Protobuf-net contract for an alliance ranking reply: an optional RpData at tag 1, a repeated
 * AllianceRankInfo list, a required rank and type, and an optional info string. The list has no
 * setter, so deserialization adds to the list created in the field initializer rather than
 * assigning a new one. Unknown tags are kept in the extension holder for round-tripping.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpAllianceRankList")]
  public partial class RpAllianceRankList : pb::IExtensible {
    public RpAllianceRankList() {}
    
    private RpData _rpData = null;
    /// <summary>
    /// Optional with a null default: protobuf-net omits tag 1 when this is null, and a message
    /// without tag 1 leaves it null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Readonly and initialized here, so rankList is never null; an empty list writes nothing at
    /// tag 2, and merging a message into an existing instance appends items instead of replacing
    /// them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AllianceRankInfo> _rankList = new global::System.Collections.Generic.List<AllianceRankInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AllianceRankInfo> rankList {
      get { return _rankList; }
    }
    
    private int _rank;
    /// <summary>
    /// Required int, written even when zero; a negative rank costs ten bytes as a TwosComplement
    /// varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank {
      get { return _rank; }
      set { _rank = value; }
    }
    
    private string _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string type {
      get { return _type; }
      set { _type = value; }
    }
    
    /// <summary>
    /// Starts equal to its DefaultValue, so an unchanged info is not written and a message lacking
    /// tag 5 reads back as an empty string rather than null.
    /// </summary>
    private string _info = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute("")]
    public string info {
      get { return _info; }
      set { _info = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
