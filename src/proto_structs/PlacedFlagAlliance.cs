/*
 * Describes one alliance's placed flag as a small protobuf-net message: the alliance tag, name and
 * flag strings, plus a placedUntil time. Each property is a plain get/set over a backing field,
 * and field numbers 1 to 4 fix the wire layout.
 */
using ProtoBuf;
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlacedFlagAlliance")]
  public class PlacedFlagAlliance : global::ProtoBuf.IExtensible
  {
    public PlacedFlagAlliance() {}
    
    private string _allianceTag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }
    private string _allianceName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }
    private string _allianceFlag;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"allianceFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceFlag
    {
      get { return _allianceFlag; }
      set { _allianceFlag = value; }
    }
    private long _placedUntil;
    /// <summary>
    /// placedUntil is a signed long sent as a varint under key 0x20. A value of 0 is still written
    /// because the field is required, and a negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"placedUntil", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long placedUntil
    {
      get { return _placedUntil; }
      set { _placedUntil = value; }
    }
    /// <summary>
    /// Keeps unknown wire fields so that they round-trip, and is created lazily when
    /// createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
