/*
 * Holds the state of one capital tile in a map city war as a protobuf-net message: a tile id, an
 * x/y position, a monster power value, an alliance id, tag, name and flag, a reinforce count and a
 * takenAt time. Each property only reads or writes its backing field. ProtoMember numbers 1 to 10
 * fix the wire layout, so they must stay unchanged for data written by either side to keep
 * decoding.
 */
using ProtoBuf;
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapCityWarCapital")]
  public class MapCityWarCapital : global::ProtoBuf.IExtensible
  {
    public MapCityWarCapital() {}
    
    private string _tileId;
    /// <summary>
    /// Strings use DataFormat.Default and go out as length-delimited UTF-8, so field 1 carries key
    /// byte 0x0A (1 &lt;&lt; 3 | 2). IsRequired makes protobuf-net write the field even when it
    /// holds a default value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tileId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tileId
    {
      get { return _tileId; }
      set { _tileId = value; }
    }
    private uint _x;
    /// <summary>
    /// TwosComplement on a uint gives a plain varint. For example, x = 300 is sent as key 0x10
    /// followed by 0xAC 0x02, and any value under 128 takes a single byte.
    /// </summary>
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
    private uint _monsterPower;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"monsterPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint monsterPower
    {
      get { return _monsterPower; }
      set { _monsterPower = value; }
    }
    private string _allianceId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
    private string _allianceTag;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceTag
    {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }
    private string _allianceName;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceName
    {
      get { return _allianceName; }
      set { _allianceName = value; }
    }
    private string _allianceFlag;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"allianceFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceFlag
    {
      get { return _allianceFlag; }
      set { _allianceFlag = value; }
    }
    private uint _reinforceCount;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"reinforceCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint reinforceCount
    {
      get { return _reinforceCount; }
      set { _reinforceCount = value; }
    }
    private long _takenAt;
    /// <summary>
    /// Field 10 as a varint has key byte 0x50. Under TwosComplement a negative takenAt takes ten
    /// bytes, while a non-negative one encodes the same as an unsigned varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"takenAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long takenAt
    {
      get { return _takenAt; }
      set { _takenAt = value; }
    }
    /// <summary>
    /// Keeps wire fields that match no ProtoMember here, so they survive a decode and re-encode
    /// round trip. Extensible.GetExtensionObject creates the store only when createIfMissing is
    /// true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
