/*
 * Defines a protobuf-net message with four required fields and three optional long fields.
 * Serializers map each property by the member number in its attribute, and fields this class does
 * not declare are kept in an extension object.
 */
namespace proto_structs
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FFortressUnit")]
  public class FFortressUnit : global::ProtoBuf.IExtensible
  {
    public FFortressUnit() {}
    
    private bool _isWait;
    /// <summary>
    /// Required, so this field is written even when it is false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isWait", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isWait
    {
      get { return _isWait; }
      set { _isWait = value; }
    }
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private long _power;
    /// <summary>
    /// TwosComplement writes a plain varint, so a negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }
    private int _position;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }
    /// <summary>
    /// With DefaultValue 0, protobuf-net skips writing this field while it is 0. A reader that
    /// finds it absent leaves 0, so 0 and absent look the same.
    /// </summary>
    private long _endPower = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long endPower
    {
      get { return _endPower; }
      set { _endPower = value; }
    }
    private long _startAt = default(long);
    /// <summary>
    /// Same rule as endPower: 0 is not sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"startAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long startAt
    {
      get { return _startAt; }
      set { _startAt = value; }
    }
    private long _endAt = default(long);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"endAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long endAt
    {
      get { return _endAt; }
      set { _endAt = value; }
    }
    /// <summary>
    /// Holds fields with undeclared numbers so they survive a read and re-write; it is created only
    /// when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
