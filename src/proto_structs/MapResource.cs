/*
 * Describes one resource tile on the map as a protobuf-net message: an id, an x/y position, a
 * resource type and level, a remaining amount, a taken flag and an optional ResourceTileOwner
 * record. Properties only store into backing fields. The serializer fills them by field numbers 1
 * to 8 when decoding and reads them back when encoding.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapResource")]
  public class MapResource : global::ProtoBuf.IExtensible
  {
    public MapResource() {}
    
    private string _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    private uint _x;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint x
    {
      get { return _x; }
      set { _x = value; }
    }
    private uint _y;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint y
    {
      get { return _y; }
      set { _y = value; }
    }
    private ResourceType _resourceType;
    /// <summary>
    /// ResourceType goes out as a varint of its numeric value under TwosComplement, with key byte
    /// 0x20.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"resourceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ResourceType resourceType
    {
      get { return _resourceType; }
      set { _resourceType = value; }
    }
    private uint _resourceLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"resourceLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint resourceLevel
    {
      get { return _resourceLevel; }
      set { _resourceLevel = value; }
    }
    private uint _resourceRemain;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"resourceRemain", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint resourceRemain
    {
      get { return _resourceRemain; }
      set { _resourceRemain = value; }
    }
    private bool _taken;
    /// <summary>
    /// A bool is written as varint 0 or 1 under key 0x38. Because of IsRequired, false is sent as
    /// well rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"taken", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool taken
    {
      get { return _taken; }
      set { _taken = value; }
    }
    /// <summary>
    /// This is an optional nested message. With DefaultValue(null), nothing is written while it is
    /// null, and it stays null after decoding data that lacks field 8, so readers have to check for
    /// null before using it.
    /// </summary>
    private ResourceTileOwner _owner = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"owner", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ResourceTileOwner owner
    {
      get { return _owner; }
      set { _owner = value; }
    }
    /// <summary>
    /// Holds unrecognised wire fields so that re-encoding keeps them. The store is created lazily,
    /// only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
