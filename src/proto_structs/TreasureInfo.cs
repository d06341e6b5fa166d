/*
 * Declares messages for localized text and treasure records. TextWithLocale pairs a string with a
 * Locale. TextWithTrans holds one required origin TextWithLocale plus any number of translated
 * ones. TreasureInfo is a flat record of ten required scalar fields and nests no other message.
 * Every field except the trans list is required, so the serializer writes each one even when it
 * holds its default value. Each type stores unrecognized fields in its own extension object for
 * round trips.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace proto_structs {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TextWithLocale")]
  public class TextWithLocale : pb::IExtensible {
    private string _text;
    /// <summary>
    /// Required, field 2, encoded with the TwosComplement format.
    /// </summary>
    private proto_structs.Locale _locale;
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string text {
      get { return _text; }
      set { _text = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"locale", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public proto_structs.Locale locale {
      get { return _locale; }
      set { _locale = value; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TextWithTrans")]
  public class TextWithTrans : pb::IExtensible {
    /// <summary>
    /// Required nested message, field 1, written length-delimited.
    /// </summary>
    private proto_structs.TextWithLocale _origin;
    /// <summary>
    /// Repeated, starts empty and has no setter. Text with no translations carries only origin on
    /// the wire, and parsed translations are appended in wire order.
    /// </summary>
    private readonly scg::List<proto_structs.TextWithLocale> _trans = new scg::List<proto_structs.TextWithLocale>();
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"origin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.TextWithLocale origin {
      get { return _origin; }
      set { _origin = value; }
    }

    [global::ProtoBuf.ProtoMember(2, Name=@"trans", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<proto_structs.TextWithLocale> trans {
      get { return _trans; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TreasureInfo")]
  public class TreasureInfo : pb::IExtensible {
    private string _id;
    private string _playerId;
    /// <summary>
    /// x and y are required uints, fields 3 and 4, so both are sent even when zero.
    /// </summary>
    private uint _x;
    private uint _y;
    /// <summary>
    /// createdAt and takenAt are varint longs. A negative value would take ten bytes.
    /// </summary>
    private long _createdAt;
    /// <summary>
    /// attackedTimes, hijackTimes and tid are signed ints with TwosComplement rather than ZigZag
    /// encoding, so any negative value expands to ten bytes.
    /// </summary>
    private int _attackedTimes;
    private int _hijackTimes;
    private int _tid;
    /// <summary>
    /// Required, field 9.
    /// </summary>
    private proto_structs.TreasureStatus _status;
    /// <summary>
    /// Required like every scalar here, so a record whose takenAt was never set still carries it as
    /// zero.
    /// </summary>
    private long _takenAt;
    /// <summary>
    /// Unknown-field store, created lazily by GetExtensionObject.
    /// </summary>
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string playerId {
      get { return _playerId; }
      set { _playerId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint x {
      get { return _x; }
      set { _x = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint y {
      get { return _y; }
      set { _y = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"createdAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long createdAt {
      get { return _createdAt; }
      set { _createdAt = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"attackedTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int attackedTimes {
      get { return _attackedTimes; }
      set { _attackedTimes = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"hijackTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hijackTimes {
      get { return _hijackTimes; }
      set { _hijackTimes = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"tid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tid {
      get { return _tid; }
      set { _tid = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public proto_structs.TreasureStatus status {
      get { return _status; }
      set { _status = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"takenAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long takenAt {
      get { return _takenAt; }
      set { _takenAt = value; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  #endregion

}

#endregion Designer generated code
