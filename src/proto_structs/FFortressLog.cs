/*
 * Defines a protobuf-net message contract that holds one log record. It has three required fields:
 * a string id, a log type enum and a 64-bit createdAt. It also has seven optional fields
 * describing two sides, each with a name, a win count and a camp, plus an integer winner. Each
 * property only reads and writes its backing field, and the ProtoMember tags 1 to 10 are the wire
 * field numbers, so renumbering breaks compatibility with stored or sent data. Unknown fields read
 * during deserialization are kept in the extension object and written back on the next
 * serialization.
 */
namespace proto_structs {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FFortressLog")]
  public class FFortressLog : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// _id, _type and _createdAt have no initializer, so a new instance starts with null, the
    /// enum's zero value and 0; callers must set them, because the contract marks them required.
    /// </summary>
    private string _id;
    private FFortressLogType _type;
    private long _createdAt;
    /// <summary>
    /// These initial values match the DefaultValue attributes on the properties; protobuf-net skips
    /// writing a field whose value equals its DefaultValue, so changing one without the other
    /// changes both what is written and what an absent field reads back as.
    /// </summary>
    private string _attacker = string.Empty;
    private int _attackerWinTimes = default(int);
    private CampType _attackerCamp = CampType.CAMP_TYPE_NEUTRAL;
    private string _defender = string.Empty;
    private int _defenderWinTimes = default(int);
    private CampType _defenderCamp = CampType.CAMP_TYPE_NEUTRAL;
    private int _winner = default(int);
    private global::ProtoBuf.IExtension extensionObject;
  
    public FFortressLog() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// TwosComplement writes the enum's integer value as a plain varint, so a negative value takes
    /// ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public FFortressLogType type
    {
      get { return _type; }
      set { _type = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"createdAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long createdAt
    {
      get { return _createdAt; }
      set { _createdAt = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"attacker", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string attacker
    {
      get { return _attacker; }
      set { _attacker = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"attackerWinTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attackerWinTimes
    {
      get { return _attackerWinTimes; }
      set { _attackerWinTimes = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"attackerCamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(CampType.CAMP_TYPE_NEUTRAL)]
    public CampType attackerCamp
    {
      get { return _attackerCamp; }
      set { _attackerCamp = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"defender", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string defender
    {
      get { return _defender; }
      set { _defender = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"defenderWinTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defenderWinTimes
    {
      get { return _defenderWinTimes; }
      set { _defenderWinTimes = value; }
    }
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"defenderCamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(CampType.CAMP_TYPE_NEUTRAL)]
    public CampType defenderCamp
    {
      get { return _defenderCamp; }
      set { _defenderCamp = value; }
    }
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"winner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int winner
    {
      get { return _winner; }
      set { _winner = value; }
    }
    /// <summary>
    /// With createIfMissing false this returns null when no unknown fields were stored; with true
    /// it allocates the store in extensionObject on first use.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
