/*
 * Declares the protobuf-net message contracts for alliance responses: diary pages, donation
 * scores, gifts, help jobs and helpers, alliance info and lists, member lists, donation points,
 * raids and rally march info. Each class only holds data, and its properties map to numbered
 * protobuf fields that protobuf-net reads from the ProtoContract and ProtoMember attributes when
 * encoding or decoding. Most classes put an optional rpData message at field 1 and their payload
 * after it, and AllianceGift is nested by the gift list and gift update messages. Repeated fields
 * are getter-only lists created with the object, so decoding fills them in place. Every class
 * implements IExtensible, so fields it does not declare are kept when decoding and written back
 * when encoding again.
 */
namespace proto_structs {
  /// <summary>
  /// Carries one page of alliance diary entries. The page and totalPage fields use tags 2 and 3
  /// here, while RpAllianceList and RpAllianceMemberList give their paging fields other numbers, so
  /// tags must be matched per class and never copied between them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceDiaryList")]
  public class RpAllianceDiaryList : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net builds instances through this parameterless constructor and then assigns the
    /// decoded fields one by one, so anything set here would be overwritten by the values on the
    /// wire.
    /// </summary>
    public RpAllianceDiaryList() {}
    
    private proto_structs.RpData _rpData;
    /// <summary>
    /// Optional field 1, written as tag byte 0x0A plus a length and the nested message. When it is
    /// null nothing is written, and a receiver that sees no field 1 leaves it null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    private uint _page;
    /// <summary>
    /// Required varint field. It is written even when it is zero, so page 0 costs two bytes (0x10
    /// 0x00), and page 300 is written as 0x10 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint page
    {
      get { return _page; }
      set { _page = value; }
    }
    private uint _totalPage;
    /// <summary>
    /// Required like page, so a receiver always gets an explicit total even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"totalPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint totalPage
    {
      get { return _totalPage; }
      set { _totalPage = value; }
    }
    /// <summary>
    /// Readonly and created at construction, so the getter never returns null. Decoding adds items
    /// to this same list; decoding into an instance that already holds entries appends to them.
    /// Each entry is written as its own length-delimited record under tag 4 (key byte 0x22). An
    /// empty list writes nothing, so an empty page and an absent field look the same to the
    /// receiver.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.AllianceDiary> _diaryList = new global::System.Collections.Generic.List<proto_structs.AllianceDiary>();
    [global::ProtoBuf.ProtoMember(4, Name=@"diaryList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.AllianceDiary> diaryList
    {
      get { return _diaryList; }
    }
  
    /// <summary>
    /// Holds fields read from the wire that have no ProtoMember here. It stays null until
    /// protobuf-net first needs it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so callers only reach it through IExtensible.
    /// Extensible.GetExtensionObject creates the store lazily when createIfMissing is true and
    /// otherwise may return the current, possibly null, value.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds the donation score entries for an alliance. Apart from the optional rpData, its whole
  /// payload is the repeated list at field 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceDonateList")]
  public class RpAllianceDonateList : global::ProtoBuf.IExtensible
  {
    public RpAllianceDonateList() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Each score is a separate nested record under tag 2 with key byte 0x12. No count is sent, and
    /// the number of entries is found by counting the records read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.AllianceDonateScore> _allianceDonateScoreList = new global::System.Collections.Generic.List<proto_structs.AllianceDonateScore>();
    [global::ProtoBuf.ProtoMember(2, Name=@"allianceDonateScoreList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.AllianceDonateScore> allianceDonateScoreList
    {
      get { return _allianceDonateScoreList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Describes one alliance gift. It is used as an element of RpAllianceGiftList.lists and as the
  /// single gift in RpUpdateAllianceGift. Its fields are numbered 1 to 6, but reward is declared
  /// between giftName and status; the wire order follows the tag numbers, not the order of
  /// declaration.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllianceGift")]
  public class AllianceGift : global::ProtoBuf.IExtensible
  {
    public AllianceGift() {}
    
    /// <summary>
    /// Required string, so it is written even when empty. RpDeleteAllianceGift refers to a gift by
    /// the same kind of string id.
    /// </summary>
    private string _giftId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"giftId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string giftId
    {
      get { return _giftId; }
      set { _giftId = value; }
    }
    private string _giftName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"giftName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string giftName
    {
      get { return _giftName; }
      set { _giftName = value; }
    }
    /// <summary>
    /// Repeated field with tag 6 even though it is declared third. It is getter-only, so rewards
    /// are added to the existing list and never replaced.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.Reward> _reward = new global::System.Collections.Generic.List<proto_structs.Reward>();
    [global::ProtoBuf.ProtoMember(6, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.Reward> reward
    {
      get { return _reward; }
    }
  
    /// <summary>
    /// The enum is written as a varint holding its underlying integer value, and decoding converts
    /// that integer back to ClaimButtonStatus.
    /// </summary>
    private proto_structs.ClaimButtonStatus _status;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public proto_structs.ClaimButtonStatus status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// Required string holding the sender text as received. No check or format is applied to it
    /// here.
    /// </summary>
    private string _from;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"from", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string from
    {
      get { return _from; }
      set { _from = value; }
    }
    /// <summary>
    /// Signed 64-bit value written as a plain two's-complement varint, without zigzag. A
    /// non-negative value such as 1000 takes two bytes after the key, and any negative value takes
    /// the full ten bytes.
    /// </summary>
    private long _startAt;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"startAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startAt
    {
      get { return _startAt; }
      set { _startAt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps the gift list for an alliance. Each element is a complete AllianceGift message, so every
  /// gift carries its own id, status and rewards.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceGiftList")]
  public class RpAllianceGiftList : global::ProtoBuf.IExtensible
  {
    public RpAllianceGiftList() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Gifts are added in the order they were read. Because the list is readonly, a caller that
    /// needs to reset it must clear it and cannot assign a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.AllianceGift> _lists = new global::System.Collections.Generic.List<proto_structs.AllianceGift>();
    [global::ProtoBuf.ProtoMember(2, Name=@"lists", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.AllianceGift> lists
    {
      get { return _lists; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries one changed gift. The gift field is required, so whenever it holds a value that value
  /// is written under tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpUpdateAllianceGift")]
  public class RpUpdateAllianceGift : global::ProtoBuf.IExtensible
  {
    public RpUpdateAllianceGift() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Holds a nested AllianceGift. Its giftId is the value that identifies which stored gift the
    /// update applies to, matching the giftId used by RpDeleteAllianceGift.
    /// </summary>
    private proto_structs.AllianceGift _gift;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gift", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.AllianceGift gift
    {
      get { return _gift; }
      set { _gift = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Removes a gift by id only. It carries no AllianceGift body, just the optional rpData and the
  /// required id string.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpDeleteAllianceGift")]
  public class RpDeleteAllianceGift : global::ProtoBuf.IExtensible
  {
    public RpDeleteAllianceGift() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Required, so it is written even when it is an empty string.
    /// </summary>
    private string _giftId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"giftId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string giftId
    {
      get { return _giftId; }
      set { _giftId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reports alliance help counters as three required unsigned varints. Since each is always
  /// written, a receiver reads a zero for earned or otherJobsCount as a sent value and not as a
  /// missing one.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceHelp")]
  public class RpAllianceHelp : global::ProtoBuf.IExtensible
  {
    public RpAllianceHelp() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Unsigned 32-bit field, so it is never negative. Values up to 127 take one byte after the
    /// key, for example earned = 5 is written as 0x10 0x05.
    /// </summary>
    private uint _earned;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"earned", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint earned
    {
      get { return _earned; }
      set { _earned = value; }
    }
    private uint _limit;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint limit
    {
      get { return _limit; }
      set { _limit = value; }
    }
    private uint _otherJobsCount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"otherJobsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint otherJobsCount
    {
      get { return _otherJobsCount; }
      set { _otherJobsCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Describes a single help job. Unlike most of the messages here it has no rpData, so field 1 is
  /// the required nested job.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceHelpJob")]
  public class RpAllianceHelpJob : global::ProtoBuf.IExtensible
  {
    public RpAllianceHelpJob() {}
    
    /// <summary>
    /// Required nested RpJobInfo message, written length-delimited under tag 1.
    /// </summary>
    private proto_structs.RpJobInfo _job;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"job", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RpJobInfo job
    {
      get { return _job; }
      set { _job = value; }
    }
    private string _allianceId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }
    /// <summary>
    /// Declared as long, while RpAllianceHelper.cutDuration is uint. Both are written as varints,
    /// so a non-negative value has the same bytes in either class, but only this field can carry a
    /// negative value.
    /// </summary>
    private long _cutDuration;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cutDuration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long cutDuration
    {
      get { return _cutDuration; }
      set { _cutDuration = value; }
    }
    /// <summary>
    /// Optional. DefaultValue(null) means it is left out when null, so receivers must allow a help
    /// job with no player info.
    /// </summary>
    private proto_structs.RpPlayerInfo _playerInfo;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"playerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpPlayerInfo playerInfo
    {
      get { return _playerInfo; }
      set { _playerInfo = value; }
    }
    /// <summary>
    /// Required unsigned varint. A duration of 0 is still written as tag 5 followed by a zero byte.
    /// </summary>
    private uint _duration;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint duration
    {
      get { return _duration; }
      set { _duration = value; }
    }
    private uint _count;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint count
    {
      get { return _count; }
      set { _count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Records one helper acting on a job: the helper's player info, the reduction they applied and
  /// the job it applied to.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceHelper")]
  public class RpAllianceHelper : global::ProtoBuf.IExtensible
  {
    public RpAllianceHelper() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    private proto_structs.RpPlayerInfo _helperInfo;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"helperInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RpPlayerInfo helperInfo
    {
      get { return _helperInfo; }
      set { _helperInfo = value; }
    }
    /// <summary>
    /// Unsigned 32-bit, so values above 4294967295 cannot be held, unlike the long cutDuration in
    /// RpAllianceHelpJob.
    /// </summary>
    private uint _cutDuration;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cutDuration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint cutDuration
    {
      get { return _cutDuration; }
      set { _cutDuration = value; }
    }
    private proto_structs.RpJobInfo _job;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"job", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RpJobInfo job
    {
      get { return _job; }
      set { _job = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps a full AllianceInfo message as required field 2, next to the optional rpData.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceInfo")]
  public class RpAllianceInfo : global::ProtoBuf.IExtensible
  {
    public RpAllianceInfo() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Nested message written length-delimited under tag 2. A receiver gets all of AllianceInfo's
    /// fields in one record.
    /// </summary>
    private proto_structs.AllianceInfo _allianceInfo;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"allianceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.AllianceInfo allianceInfo
    {
      get { return _allianceInfo; }
      set { _allianceInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One page of alliance summaries, together with the list type the page belongs to.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceList")]
  public class RpAllianceList : global::ProtoBuf.IExtensible
  {
    public RpAllianceList() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Enum written as its integer value in a varint. It is required, so even the enum's zero value
    /// is sent.
    /// </summary>
    private proto_structs.AllianceListType _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public proto_structs.AllianceListType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Tag 3 here, while page is tag 4, the reverse of RpAllianceDiaryList, where page is 2 and
    /// totalPage is 3.
    /// </summary>
    private uint _totalPage;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"totalPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint totalPage
    {
      get { return _totalPage; }
      set { _totalPage = value; }
    }
    private uint _page;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint page
    {
      get { return _page; }
      set { _page = value; }
    }
    private readonly global::System.Collections.Generic.List<proto_structs.AllianceSummary> _allianceList = new global::System.Collections.Generic.List<proto_structs.AllianceSummary>();
    [global::ProtoBuf.ProtoMember(5, Name=@"allianceList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.AllianceSummary> allianceList
    {
      get { return _allianceList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One page of alliance members, with the page position and the total member count.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceMemberList")]
  public class RpAllianceMemberList : global::ProtoBuf.IExtensible
  {
    public RpAllianceMemberList() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Tag 2 in this class. The same name uses tag 3 in RpAllianceDiaryList and RpAllianceList.
    /// </summary>
    private uint _totalPage;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"totalPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint totalPage
    {
      get { return _totalPage; }
      set { _totalPage = value; }
    }
    private uint _page;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint page
    {
      get { return _page; }
      set { _page = value; }
    }
    /// <summary>
    /// Kept apart from memberList, which holds only the current page. For example, totalCount 45
    /// with 20 members per page would give 3 pages, but that split is decided by whoever fills the
    /// message, not here.
    /// </summary>
    private uint _totalCount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"totalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint totalCount
    {
      get { return _totalCount; }
      set { _totalCount = value; }
    }
    /// <summary>
    /// Getter-only list that decoding fills in place, with one length-delimited AllianceMember
    /// record per entry under tag 5.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.AllianceMember> _memberList = new global::System.Collections.Generic.List<proto_structs.AllianceMember>();
    [global::ProtoBuf.ProtoMember(5, Name=@"memberList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.AllianceMember> memberList
    {
      get { return _memberList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Carries two separate repeated lists. Their lengths and orders are independent, and nothing
  /// here links an entry in one list to an entry in the other.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceMembersShortcut")]
  public class RpAllianceMembersShortcut : global::ProtoBuf.IExtensible
  {
    public RpAllianceMembersShortcut() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Holds the short member entries, each under tag 2 with key byte 0x12.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.AllianceMemberShortcut> _memberList = new global::System.Collections.Generic.List<proto_structs.AllianceMemberShortcut>();
    [global::ProtoBuf.ProtoMember(2, Name=@"memberList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.AllianceMemberShortcut> memberList
    {
      get { return _memberList; }
    }
  
    /// <summary>
    /// Holds the main hall entries, each under tag 3 with key byte 0x1A. They may appear between
    /// memberList records on the wire and are still sorted into the right list by their tag.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.AllianceMainHall> _mainHallList = new global::System.Collections.Generic.List<proto_structs.AllianceMainHall>();
    [global::ProtoBuf.ProtoMember(3, Name=@"mainHallList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.AllianceMainHall> mainHallList
    {
      get { return _mainHallList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Reports a player's donation totals as unsigned 64-bit varints. Two of them are required and
  /// one is optional.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAlliancePlayerDonatePoints")]
  public class RpAlliancePlayerDonatePoints : global::ProtoBuf.IExtensible
  {
    public RpAlliancePlayerDonatePoints() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Required unsigned 64-bit varint. A value of 0 is still written, as 0x10 0x00.
    /// </summary>
    private ulong _donatePoints;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"donatePoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong donatePoints
    {
      get { return _donatePoints; }
      set { _donatePoints = value; }
    }
    private ulong _dailyContributePoints;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dailyContributePoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong dailyContributePoints
    {
      get { return _dailyContributePoints; }
      set { _dailyContributePoints = value; }
    }
    /// <summary>
    /// Optional, with DefaultValue(default(ulong)), so a value of 0 is not written. A receiver
    /// reads 0 both when the sender had 0 and when the field was absent. A value of 150 is written
    /// as 0x20 0x96 0x01.
    /// </summary>
    private ulong _dailyContributeAllianceGold;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dailyContributeAllianceGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong dailyContributeAllianceGold
    {
      get { return _dailyContributeAllianceGold; }
      set { _dailyContributeAllianceGold = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Sends one required raid counter next to the optional rpData.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceRaidCount")]
  public class RpAllianceRaidCount : global::ProtoBuf.IExtensible
  {
    public RpAllianceRaidCount() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Unsigned varint. It is required, so a count of 0 is still sent.
    /// </summary>
    private uint _raidCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"raidCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint raidCount
    {
      get { return _raidCount; }
      set { _raidCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One page of raid history entries, with page and totalPage at tags 2 and 3 as in
  /// RpAllianceDiaryList.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceRaidHistoryList")]
  public class RpAllianceRaidHistoryList : global::ProtoBuf.IExtensible
  {
    public RpAllianceRaidHistoryList() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Required varint. The pair page/totalPage has the same tags as RpAllianceDiaryList, so the
    /// two classes read the same bytes for these fields.
    /// </summary>
    private uint _page;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint page
    {
      get { return _page; }
      set { _page = value; }
    }
    private uint _totalPage;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"totalPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint totalPage
    {
      get { return _totalPage; }
      set { _totalPage = value; }
    }
    /// <summary>
    /// Each AllianceRaidHistory is a length-delimited record under tag 4. Decoding appends to this
    /// list and never replaces it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.AllianceRaidHistory> _historyList = new global::System.Collections.Generic.List<proto_structs.AllianceRaidHistory>();
    [global::ProtoBuf.ProtoMember(4, Name=@"historyList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.AllianceRaidHistory> historyList
    {
      get { return _historyList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One page of raids with page, totalPage and totalCount at tags 2, 3 and 4. These are the same
  /// three fields as RpAllianceMemberList, but numbered in a different order.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceRaidList")]
  public class RpAllianceRaidList : global::ProtoBuf.IExtensible
  {
    public RpAllianceRaidList() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    private uint _page;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint page
    {
      get { return _page; }
      set { _page = value; }
    }
    private uint _totalPage;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"totalPage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint totalPage
    {
      get { return _totalPage; }
      set { _totalPage = value; }
    }
    /// <summary>
    /// Kept apart from raidList, which holds only the entries of the current page.
    /// </summary>
    private uint _totalCount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"totalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint totalCount
    {
      get { return _totalCount; }
      set { _totalCount = value; }
    }
    /// <summary>
    /// Getter-only list of AllianceRaid entries under tag 5. A page with no raids writes nothing
    /// for this field.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.AllianceRaid> _raidList = new global::System.Collections.Generic.List<proto_structs.AllianceRaid>();
    [global::ProtoBuf.ProtoMember(5, Name=@"raidList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.AllianceRaid> raidList
    {
      get { return _raidList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Its only declared field is the optional rpData. When rpData is null and no unknown fields were
  /// kept, it encodes to an empty message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpAllianceRallyMarchInfo")]
  public class RpAllianceRallyMarchInfo : global::ProtoBuf.IExtensible
  {
    public RpAllianceRallyMarchInfo() {}
    
    private proto_structs.RpData _rpData;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }
    /// <summary>
    /// Unknown fields read into this class are kept here and written again when it is encoded, so
    /// they survive a decode-then-encode pass.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
