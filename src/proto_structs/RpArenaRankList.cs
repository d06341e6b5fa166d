/*
 * Protobuf-net contract for an arena ranking reply: an optional RpData at tag 1, a repeated
 * RpPlayerRankInfo list, a required int rank and a required info string. The list is created once
 * and only exposed through a getter, so readers fill it in place. Unknown tags survive in the
 * extension holder.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpArenaRankList")]
  public partial class RpArenaRankList : pb::IExtensible {
    public RpArenaRankList() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Never null; deserializing into an instance that already has entries appends to them, so
    /// callers reusing an object clear it first.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RpPlayerRankInfo> _rankList = new global::System.Collections.Generic.List<RpPlayerRankInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RpPlayerRankInfo> rankList {
      get { return _rankList; }
    }
    
    private int _rank;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank {
      get { return _rank; }
      set { _rank = value; }
    }
    
    /// <summary>
    /// Unlike the alliance list, info here is required and has no initializer, so it starts null
    /// rather than empty.
    /// </summary>
    private string _info;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
