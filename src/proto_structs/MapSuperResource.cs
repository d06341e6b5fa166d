/*
 * Carries the state of one super resource tile as a protobuf-net message: a position, a resource
 * type, level and remaining amount, an alliance id, tag, name and flag, a repeated list of
 * SuperResourceTileOwner members, and attackedAt and refreshAt times. Scalar properties are plain
 * get/set over backing fields. The members list is a fixed instance that the serializer fills in
 * place. Field numbers 1 to 12 define the wire layout and must stay stable.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapSuperResource")]
  public class MapSuperResource : global::ProtoBuf.IExtensible
  {
    public MapSuperResource() {}
    
    private uint _x;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint x
    {
      get { return _x; }
      set { _x = value; }
    }
    private uint _y;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint y
    {
      get { return _y; }
      set { _y = value; }
    }
    private ResourceType _resourceType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"resourceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ResourceType resourceType
    {
      get { return _resourceType; }
      set { _resourceType = value; }
    }
    private uint _resourceLevel;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"resourceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint resourceLevel
    {
      get { return _resourceLevel; }
      set { _resourceLevel = value; }
    }
    private uint _resourceRemain;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"resourceRemain", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint resourceRemain
    {
      get { return _resourceRemain; }
      set { _resourceRemain = value; }
    }
    private string _allianceId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
    private string _allianceTag;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }
    private string _allianceName;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }
    private string _allianceFlag;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"allianceFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceFlag
    {
      get { return _allianceFlag; }
      set { _allianceFlag = value; }
    }
    /// <summary>
    /// The list is created once, is readonly and has only a getter, so callers add or remove
    /// entries instead of replacing it. protobuf-net decodes field 10 by appending each
    /// SuperResourceTileOwner to this list, so decoding into an instance that already has members
    /// keeps the old entries and adds the new ones. An empty list writes nothing, and each element
    /// goes out as its own length-delimited record under key byte 0x52.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SuperResourceTileOwner> _members = new global::System.Collections.Generic.List<SuperResourceTileOwner>();
    [global::ProtoBuf.ProtoMember(10, Name=@"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SuperResourceTileOwner> members
    {
      get { return _members; }
    }
  
    private long _attackedAt;
    /// <summary>
    /// attackedAt and refreshAt are signed longs sent as varints, under key bytes 0x58 and 0x60. A
    /// value of 0 is still written because the fields are required, and a negative value takes ten
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"attackedAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long attackedAt
    {
      get { return _attackedAt; }
      set { _attackedAt = value; }
    }
    private long _refreshAt;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"refreshAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long refreshAt
    {
      get { return _refreshAt; }
      set { _refreshAt = value; }
    }
    /// <summary>
    /// Stores wire fields this class does not declare, so that a decode and re-encode keeps them.
    /// The store is created only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
