/*
 * Protobuf-net contract with the same shape as RpRC: an optional RpData at tag 1 and a required
 * uint seqNum at tag 2.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"RpRE")]
  public partial class RpRE : pb::IExtensible {
    public RpRE() {}
    
    private RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValueAttribute(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }
    
    private uint _seqNum;
    /// <summary>
    /// Required, so seqNum is always written, including zero; the uint is encoded as a plain
    /// unsigned varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"seqNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint seqNum {
      get { return _seqNum; }
      set { _seqNum = value; }
    }
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
