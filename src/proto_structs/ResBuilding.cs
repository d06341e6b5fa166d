/*
 * Protobuf-net contract for one resource-building entry: three required numeric fields at tags 2,
 * 3 and 4, with no tag 1 declared, plus a holder for fields the contract does not know.
 * RpResBuildingList carries a repeated list of these, so each entry is read and written as a
 * nested message there.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace proto_structs {
  [global::System.Serializable, pb::ProtoContract(Name = @"ResBuilding")]
  public partial class ResBuilding : pb::IExtensible {
    public ResBuilding() {}
    
    private uint _slot;
    /// <summary>
    /// Required, so the value is written even when it is zero; a uint under TwosComplement is
    /// encoded as a plain unsigned varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint slot {
      get { return _slot; }
      set { _slot = value; }
    }
    
    private ulong _value;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong value {
      get { return _value; }
      set { _value = value; }
    }
    
    private long _lastUpdatedAt;
    /// <summary>
    /// Signed 64-bit varint: a negative value takes ten bytes on the wire, while small positive
    /// values stay short.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lastUpdatedAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastUpdatedAt {
      get { return _lastUpdatedAt; }
      set { _lastUpdatedAt = value; }
    }
    /// <summary>
    /// Created lazily by protobuf-net to keep fields read from the wire that match no declared tag,
    /// so they are written back on re-serialization; GetExtensionObject allocates it only when
    /// createIfMissing is true.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

#endregion
