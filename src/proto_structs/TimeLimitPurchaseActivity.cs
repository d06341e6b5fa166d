#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace proto_structs {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimeLimitPurchaseActivityInfo")]
  public class TimeLimitPurchaseActivityInfo : pb::IExtensible {
    /// <summary>
    /// Required string, field 1. ProtoMember numbers, not declaration order, fix the wire layout,
    /// so renumbering breaks compatibility with existing data.
    /// </summary>
    private string _id;
    /// <summary>
    /// startTime and endTime use plain varint (TwosComplement) encoding, so a negative value costs
    /// ten bytes. Being required, a zero is still written.
    /// </summary>
    private long _startTime;
    private long _endTime;
    /// <summary>
    /// Repeated field 4. The list is created once and has no setter, so it is never null. The
    /// deserializer appends parsed entries into it, and an empty list puts nothing on the wire.
    /// </summary>
    private readonly scg::List<proto_structs.TimeLimitRewardsInfo> _giftInfoList = new scg::List<proto_structs.TimeLimitRewardsInfo>();
    private string _title;
    private string _discribe;
    private string _bgImg;
    /// <summary>
    /// Repeated varint uints, field 8. No packed encoding is set, so each value goes out with its
    /// own tag.
    /// </summary>
    private readonly scg::List<uint> _buyTimes = new scg::List<uint>();
    /// <summary>
    /// Holds unknown fields met while reading. It stays null until GetExtensionObject is called
    /// with createIfMissing true.
    /// </summary>
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startTime {
      get { return _startTime; }
      set { _startTime = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime {
      get { return _endTime; }
      set { _endTime = value; }
    }

    [global::ProtoBuf.ProtoMember(4, Name=@"giftInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<proto_structs.TimeLimitRewardsInfo> giftInfoList {
      get { return _giftInfoList; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string title {
      get { return _title; }
      set { _title = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"discribe", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string discribe {
      get { return _discribe; }
      set { _discribe = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"bgImg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string bgImg {
      get { return _bgImg; }
      set { _bgImg = value; }
    }

    [global::ProtoBuf.ProtoMember(8, Name=@"buyTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public scg::List<uint> buyTimes {
      get { return _buyTimes; }
    }

    /// <summary>
    /// Explicit IExtensible member. Extensible.GetExtensionObject creates the store through the ref
    /// only when asked to; otherwise it returns the existing one, which may be null.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimeLimitRewardsInfo")]
  public class TimeLimitRewardsInfo : pb::IExtensible {
    /// <summary>
    /// level, price, discount and limit are required uints, fields 1 to 4. Each is written as a
    /// varint even when zero.
    /// </summary>
    private uint _level;
    private uint _price;
    private uint _discount;
    private uint _limit;
    /// <summary>
    /// Reward entries, field 5. The same append-only, never-null rule as giftInfoList applies.
    /// </summary>
    private readonly scg::List<proto_structs.Reward> _rewards = new scg::List<proto_structs.Reward>();
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint level {
      get { return _level; }
      set { _level = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint price {
      get { return _price; }
      set { _price = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"discount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint discount {
      get { return _discount; }
      set { _discount = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint limit {
      get { return _limit; }
      set { _limit = value; }
    }

    [global::ProtoBuf.ProtoMember(5, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<proto_structs.Reward> rewards {
      get { return _rewards; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpTimeLimitPurchaseActivityInfoList")]
  public class RpTimeLimitPurchaseActivityInfoList : pb::IExtensible {
    /// <summary>
    /// The only data field of the reply. With no activities the list writes no bytes, so the
    /// message encodes as empty.
    /// </summary>
    private readonly scg::List<proto_structs.TimeLimitPurchaseActivityInfo> _timeLimitPurchaseActivityInfoList = new scg::List<proto_structs.TimeLimitPurchaseActivityInfo>();
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, Name=@"timeLimitPurchaseActivityInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<proto_structs.TimeLimitPurchaseActivityInfo> timeLimitPurchaseActivityInfoList {
      get { return _timeLimitPurchaseActivityInfoList; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  #endregion

}

#endregion Designer generated code
