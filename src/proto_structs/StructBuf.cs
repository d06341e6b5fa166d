/*
 * Defines protobuf-net message contracts for client requests, one class per request kind, and each
 * carries a shared RqData block in field 1 followed by its own fields. Serialization code builds
 * an instance, sets its properties and hands it to protobuf-net, which writes the members in tag
 * order using the DataFormat in each attribute. On receive, protobuf-net creates the object
 * through the empty constructor, fills scalars through setters and appends to the getter-only
 * lists. Each class also keeps an extension object, so fields with unknown tags are held on the
 * instance rather than dropped.
 */
namespace proto_structs
{
  /// <summary>
  /// Registration request tied to a platform: the SDKPlatform enum goes in tag 2, and the strings
  /// value and channel go in tags 3 and 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSDkRegister")]
  public class RqSDkRegister : global::ProtoBuf.IExtensible
  {
      /// <summary>
      /// protobuf-net calls this parameterless constructor when it builds the object on
      /// deserialize, so removing it or adding required arguments breaks reading.
      /// </summary>
      public RqSDkRegister() {}
      
    /// <summary>
    /// Holds the shared request block, which every class here places in tag 1; it stays null until
    /// a caller assigns it.
    /// </summary>
    private proto_structs.RqData _rqData;
    private proto_structs.SDKPlatform _type;
    private string _value;
    private string _channel;
    /// <summary>
    /// Tag 1 with DataFormat.Default on a message type is written as a length-prefixed nested
    /// message, whose key byte is (1 &lt;&lt; 3) | 2 = 0x0A. IsRequired makes protobuf-net write
    /// the member even when it holds a default value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    /// <summary>
    /// Enums with TwosComplement are sent as the varint of their underlying integer: a member whose
    /// value is 3 writes key 0x10 (tag 2, wire type 0) and then byte 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public proto_structs.SDKPlatform type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Strings with DataFormat.Default go out length-prefixed in UTF-8, so "ab" under tag 3 becomes
    /// 0x1A 0x02 0x61 0x62.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string value
    {
      get { return _value; }
      set { _value = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string channel
    {
      get { return _channel; }
      set { _channel = value; }
    }
    /// <summary>
    /// Storage for fields read from the wire whose tags this class does not declare; it is only
    /// created on demand by the method below.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation that forwards to Extensible.GetExtensionObject, passing
    /// the field by ref so the helper can assign a new extension object into it when
    /// createIfMissing is true; with false, an unset field comes back as null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request naming two marches by string id: marchId in tag 2 and slaveMarchId in tag 3, both
  /// required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSendBackMassMarch")]
  public class RqSendBackMassMarch : global::ProtoBuf.IExtensible
  {
      public RqSendBackMassMarch() {}
      
    private proto_structs.RqData _rqData;
    private string _marchId;
    private string _slaveMarchId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    /// <summary>
    /// The tag number, not the property name, identifies this field on the wire, so renaming is
    /// harmless but renumbering breaks every peer still using tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"marchId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string marchId
    {
      get { return _marchId; }
      set { _marchId = value; }
    }
    /// <summary>
    /// Tag 3 is read independently of tag 2, and both strings are written whenever they are set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"slaveMarchId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string slaveMarchId
    {
      get { return _slaveMarchId; }
      set { _slaveMarchId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Mail request with four required strings in tags 2 to 5: recipient id, recipient name, subject
  /// and content.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSendPlayerMail")]
  public class RqSendPlayerMail : global::ProtoBuf.IExtensible
  {
      public RqSendPlayerMail() {}
      
    private proto_structs.RqData _rqData;
    private string _recipientId;
    private string _recipientName;
    private string _subject;
    private string _content;
    /// <summary>
    /// Same shared block as the other requests; the receiver reads it from tag 1 before the mail
    /// fields only because protobuf-net writes members in ascending tag order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"recipientId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string recipientId
    {
      get { return _recipientId; }
      set { _recipientId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"recipientName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string recipientName
    {
      get { return _recipientName; }
      set { _recipientName = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"subject", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string subject
    {
      get { return _subject; }
      set { _subject = value; }
    }
    /// <summary>
    /// Content has no length check here, so the length prefix grows as a varint: a 300-byte body
    /// needs the two-byte prefix 0xAC 0x02 after key 0x2A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request pairing a type string with a repeated list of SystemConf messages.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSetSystemConf")]
  public class RqSetSystemConf : global::ProtoBuf.IExtensible
  {
      public RqSetSystemConf() {}
      
    private proto_structs.RqData _rqData;
    private string _typ;
    /// <summary>
    /// The list is created with the object and never replaced, so confs is never null, and an empty
    /// list writes nothing for tag 3.
    /// </summary>
    private readonly System.Collections.Generic.List<proto_structs.SystemConf> _confs = new System.Collections.Generic.List<proto_structs.SystemConf>();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    /// <summary>
    /// The type string is required, so it is written even when it is empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"typ", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string typ
    {
      get { return _typ; }
      set { _typ = value; }
    }
    /// <summary>
    /// With no setter, protobuf-net adds decoded entries to the existing list. Each SystemConf is
    /// written as its own tag-3 length-prefixed record, so three entries mean three 0x1A keys, and
    /// order is kept.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"confs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<proto_structs.SystemConf> confs
    {
      get { return _confs; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with a string type plus two signed ints, id and parameter.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSevenGoalGet")]
  public class RqSevenGoalGet : global::ProtoBuf.IExtensible
  {
      public RqSevenGoalGet() {}
      
    private proto_structs.RqData _rqData;
    private string _type;
    private int _id;
    private int _parameter;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Signed ints with TwosComplement use plain varints, so a negative value such as -1 is
    /// sign-extended and always takes ten bytes; a value of 5 takes one byte after key 0x18.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Same encoding as id; zero is still written because the member is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"parameter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int parameter
    {
      get { return _parameter; }
      set { _parameter = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request naming a target item, a repeated list of material ids and an int count.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSmeltEquipment")]
  public class RqSmeltEquipment : global::ProtoBuf.IExtensible
  {
      public RqSmeltEquipment() {}
      
    private proto_structs.RqData _rqData;
    private string _targetId;
    private int _luckyCount;
    /// <summary>
    /// The material id list is ready at construction, so callers add to it directly instead of
    /// assigning a new list.
    /// </summary>
    private readonly System.Collections.Generic.List<string> _materialIds = new System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string targetId
    {
      get { return _targetId; }
      set { _targetId = value; }
    }
    /// <summary>
    /// Each material id becomes a separate tag-3 string record. Duplicate ids are kept as separate
    /// entries, since nothing in this class removes them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"materialIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<string> materialIds
    {
      get { return _materialIds; }
    }
  
    /// <summary>
    /// Tag 4 is declared after the list in the source, but protobuf-net orders output by tag
    /// number, not by declaration order, so the list still goes out before this field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"luckyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int luckyCount
    {
      get { return _luckyCount; }
      set { _luckyCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request carrying an unsigned map position x, y and the id of a player.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSpy")]
  public class RqSpy : global::ProtoBuf.IExtensible
  {
      public RqSpy() {}
      
    private proto_structs.RqData _rqData;
    private uint _x;
    private uint _y;
    private string _spyPlayerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    /// <summary>
    /// For uint, TwosComplement means an ordinary varint: x = 300 gives key 0x10 and then 0xAC
    /// 0x02, and the largest uint takes five bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint x
    {
      get { return _x; }
      set { _x = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint y
    {
      get { return _y; }
      set { _y = value; }
    }
    /// <summary>
    /// Player id string under tag 4; it follows the coordinates on the wire because of its tag
    /// number.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"spyPlayerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string spyPlayerId
    {
      get { return _spyPlayerId; }
      set { _spyPlayerId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with a destination point, a march team id, a uint repeat count and an origin point,
  /// all required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSweepMonster")]
  public class RqSweepMonster : global::ProtoBuf.IExtensible
  {
      public RqSweepMonster() {}
      
    private proto_structs.RqData _rqData;
    private uint _toX;
    private uint _toY;
    private string _marchTeamId;
    private uint _times;
    private uint _fromX;
    private uint _fromY;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    /// <summary>
    /// The destination coordinates take tags 2 and 3, and the origin is placed later in tags 6 and
    /// 7, so a peer has to match these numbers rather than the pairing of names.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"toX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint toX
    {
      get { return _toX; }
      set { _toX = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"toY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint toY
    {
      get { return _toY; }
      set { _toY = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string marchTeamId
    {
      get { return _marchTeamId; }
      set { _marchTeamId = value; }
    }
    /// <summary>
    /// The count is unsigned, so a negative value cannot be expressed; zero is still written
    /// because the member is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint times
    {
      get { return _times; }
      set { _times = value; }
    }
    /// <summary>
    /// The origin X under tag 6 uses key 0x30; keys stay a single byte up to tag 15.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"fromX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fromX
    {
      get { return _fromX; }
      set { _fromX = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"fromY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fromY
    {
      get { return _fromY; }
      set { _fromY = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with an equipment id, a second string id and a bool flag.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqSwitchEquipmentState")]
  public class RqSwitchEquipmentState : global::ProtoBuf.IExtensible
  {
      public RqSwitchEquipmentState() {}
      
    private proto_structs.RqData _rqData;
    private string _eqid;
    private string _gid;
    private bool _isWearing;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"eqid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string eqid
    {
      get { return _eqid; }
      set { _eqid = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gid
    {
      get { return _gid; }
      set { _gid = value; }
    }
    /// <summary>
    /// A bool with DataFormat.Default is sent as a varint of 0 or 1, so true under tag 4 is 0x20
    /// 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isWearing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isWearing
    {
      get { return _isWearing; }
      set { _isWearing = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Tile request in which only rqData is required; x and y are optional coordinates that start at
  /// 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqTile")]
  public class RqTile : global::ProtoBuf.IExtensible
  {
      public RqTile() {}
      
    private proto_structs.RqData _rqData;
    /// <summary>
    /// These initializers match the DefaultValue attributes below, so a fresh object and one
    /// decoded from a message without x or y agree on 0.
    /// </summary>
    private uint _x = default(uint);
    private uint _y = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    /// <summary>
    /// Optional with DefaultValue 0, so protobuf-net skips writing x when it equals 0. A receiver
    /// then cannot tell x = 0 from x never set: both read back as 0, while x = 7 writes 0x10 0x07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint x
    {
      get { return _x; }
      set { _x = value; }
    }
    /// <summary>
    /// Same rule as x: y = 0 is omitted from output and restored as 0 on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint y
    {
      get { return _y; }
      set { _y = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Alliance ranking request built from a tournament id, a bool flag and an alliance id.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqTournamentAllianceRankList")]
  public class RqTournamentAllianceRankList : global::ProtoBuf.IExtensible
  {
      public RqTournamentAllianceRankList() {}
      
    private proto_structs.RqData _rqData;
    private string _tournamentId;
    private bool _isTotal;
    private string _allianceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tournamentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tournamentId
    {
      get { return _tournamentId; }
      set { _tournamentId = value; }
    }
    /// <summary>
    /// The required bool is always written, so false appears on the wire as 0x18 0x00 rather than
    /// being left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isTotal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isTotal
    {
      get { return _isTotal; }
      set { _isTotal = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Member ranking request with a tournament id and a player id in tags 2 and 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqTournamentMemberRankList")]
  public class RqTournamentMemberRankList : global::ProtoBuf.IExtensible
  {
      public RqTournamentMemberRankList() {}
      
    private proto_structs.RqData _rqData;
    private string _tournamentId;
    private string _playerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tournamentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tournamentId
    {
      get { return _tournamentId; }
      set { _tournamentId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"playerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerId
    {
      get { return _playerId; }
      set { _playerId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Player ranking request with the same layout as the alliance variant, except that tag 4 carries
  /// a player id.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqTournamentPlayerRankList")]
  public class RqTournamentPlayerRankList : global::ProtoBuf.IExtensible
  {
      public RqTournamentPlayerRankList() {}
      
    private proto_structs.RqData _rqData;
    private string _tournamentId;
    private bool _isTotal;
    private string _playerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tournamentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tournamentId
    {
      get { return _tournamentId; }
      set { _tournamentId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isTotal", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isTotal
    {
      get { return _isTotal; }
      set { _isTotal = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"playerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerId
    {
      get { return _playerId; }
      set { _playerId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Summary request with a tournament id and a TournamentCategory enum.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqTournamentSummary")]
  public class RqTournamentSummary : global::ProtoBuf.IExtensible
  {
      public RqTournamentSummary() {}
      
    private proto_structs.RqData _rqData;
    private string _tournamentId;
    private proto_structs.TournamentCategory _category;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tournamentId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tournamentId
    {
      get { return _tournamentId; }
      set { _tournamentId = value; }
    }
    /// <summary>
    /// The enum travels as the varint of its integer value; protobuf-net maps that number back to a
    /// TournamentCategory member on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"category", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public proto_structs.TournamentCategory category
    {
      get { return _category; }
      set { _category = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Training request with an unsigned 64-bit quantity, a city id, a signed level and a type
  /// string.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqTraining")]
  public class RqTraining : global::ProtoBuf.IExtensible
  {
      public RqTraining() {}
      
    private proto_structs.RqData _rqData;
    private ulong _quantity;
    private string _cityId;
    private int _level;
    private string _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    /// <summary>
    /// A ulong varint holds seven bits per byte, so 1000 needs two bytes (0xE8 0x07) and values
    /// above 2^63 need ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong quantity
    {
      get { return _quantity; }
      set { _quantity = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cityId
    {
      get { return _cityId; }
      set { _cityId = value; }
    }
    /// <summary>
    /// Unlike quantity, the level is signed, so negative levels are accepted here and each takes
    /// ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request holding a repeated list of TextWithLocale messages next to the shared block.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqTranslate")]
  public class RqTranslate : global::ProtoBuf.IExtensible
  {
      public RqTranslate() {}
      
    private proto_structs.RqData _rqData;
    /// <summary>
    /// The list is initialized once and kept readonly; entries are added to it, and it is never
    /// reassigned.
    /// </summary>
    private readonly System.Collections.Generic.List<proto_structs.TextWithLocale> _list = new System.Collections.Generic.List<proto_structs.TextWithLocale>();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    /// <summary>
    /// An empty list writes no tag-2 records, so after a round trip an empty list and a missing
    /// list both read back as empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<proto_structs.TextWithLocale> list
    {
      get { return _list; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Request with destination and origin points, three ulong amounts and an alliance id, all nine
  /// fields required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqTransportMarch")]
  public class RqTransportMarch : global::ProtoBuf.IExtensible
  {
      public RqTransportMarch() {}
      
    private proto_structs.RqData _rqData;
    private uint _toX;
    private uint _toY;
    private uint _fromX;
    private uint _fromY;
    /// <summary>
    /// Food, silver and wood are unsigned 64-bit values, so negative amounts cannot be represented
    /// in this message.
    /// </summary>
    private ulong _food;
    private ulong _silver;
    private ulong _wood;
    private string _allianceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData
    {
      get { return _rqData; }
      set { _rqData = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"toX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint toX
    {
      get { return _toX; }
      set { _toX = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"toY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint toY
    {
      get { return _toY; }
      set { _toY = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"fromX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fromX
    {
      get { return _fromX; }
      set { _fromX = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"fromY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint fromY
    {
      get { return _fromY; }
      set { _fromY = value; }
    }
    /// <summary>
    /// Each amount is written even at zero because of IsRequired, so a message moving only wood
    /// still carries food and silver as 0x30 0x00 and 0x38 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"food", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong food
    {
      get { return _food; }
      set { _food = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong silver
    {
      get { return _silver; }
      set { _silver = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong wood
    {
      get { return _wood; }
      set { _wood = value; }
    }
    /// <summary>
    /// The alliance id uses tag 9, whose key byte is (9 &lt;&lt; 3) | 2 = 0x4A.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
    /// <summary>
    /// Holds unknown fields for this request, just as in the other classes.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
