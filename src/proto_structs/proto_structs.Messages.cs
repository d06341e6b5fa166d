/*
 * Declares protobuf-net message contracts: plain classes whose properties are bound to wire tags
 * by ProtoMember attributes, with no logic of their own, so a serializer does all the reading and
 * writing. Every class whose name begins with Rp, apart from RpData itself, embeds an RpData as
 * optional tag 1. Three of them nest item messages: RpContinuousRechargeQuest holds
 * ContinuousRechargeQuest, RpDailyKingdomQuests holds DailyKingdomQuest, and RpDailyQuests holds
 * DailyQuest. Repeated fields are getter-only lists that deserialization fills in place. Each
 * class implements IExtensible, so fields with tags it does not declare are kept and written back
 * out rather than dropped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using proto_structs;

namespace proto_structs {
  /// <summary>
  /// Pairs a required isOk flag with an optional errorMessage; the class itself sets no rule
  /// linking the two.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpCheckPlayerName")]
  public class RpCheckPlayerName : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The null initializer matches DefaultValue(null), so a null rpData writes nothing for tag 1,
    /// and a message without tag 1 reads back with rpData still null.
    /// </summary>
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// IsRequired makes protobuf-net write the flag even when it is false; a bool with
    /// DataFormat.Default travels as a one-byte varint, 0 or 1.
    /// </summary>
    private bool _isOk;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isOk", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isOk
    {
      get { return _isOk; }
      set { _isOk = value; }
    }

    /// <summary>
    /// The string.Empty initializer must match DefaultValue(""). protobuf-net skips writing a value
    /// equal to the declared default, so an absent field leaves whatever the initializer set. If
    /// the initializer were "x", an empty string sent would be skipped and come back as "x".
    /// </summary>
    private string _errorMessage = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"errorMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string errorMessage
    {
      get { return _errorMessage; }
      set { _errorMessage = value; }
    }

    /// <summary>
    /// Starts out null and is only allocated when protobuf-net asks for it with createIfMissing
    /// true, which happens when incoming data carries tags this class does not declare.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
	/// <summary>
	/// Forwards to Extensible.GetExtensionObject, which creates the store through the ref parameter
	/// when createIfMissing is true and otherwise returns the current value, possibly null.
	/// </summary>
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// After the optional RpData, carries a block id, an x/y pair and a MapCityStatus, all of them
  /// required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpCityBroken")]
  public class RpCityBroken : global::ProtoBuf.IExtensible
  {
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// A uint with TwosComplement is a plain varint holding 7 bits per byte, so blockId 100 takes
    /// one byte and 300 takes two (0xAC 0x02).
    /// </summary>
    private uint _blockId;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"blockId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint blockId
    {
      get { return _blockId; }
      set { _blockId = value; }
    }

    /// <summary>
    /// The coordinates are unsigned, so this message cannot hold a negative position. A signed -1
    /// cast into x wraps to 4294967295, so callers converting from signed values need to
    /// range-check first.
    /// </summary>
    private uint _x;
	[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint x
    {
      get { return _x; }
      set { _x = value; }
    }

    private uint _y;
	[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint y
    {
      get { return _y; }
      set { _y = value; }
    }

    /// <summary>
    /// The enum is written as the varint of its underlying integer, so renumbering MapCityStatus
    /// members changes what other peers decode.
    /// </summary>
    private MapCityStatus _status;
	[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public MapCityStatus status
    {
      get { return _status; }
      set { _status = value; }
    }


    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Apart from the RpData header, carries only a list of reward id strings.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpClaimFrontierFortressReward")]
  public class RpClaimFrontierFortressReward : global::ProtoBuf.IExtensible
  {
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// The list is readonly and exposed through a getter only, because protobuf-net fills repeated
    /// fields by adding to the existing list rather than replacing it. Each string on the wire
    /// becomes one entry in arrival order, an empty list writes nothing for tag 2, and callers fill
    /// it with Add.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _rewardIds = new global::System.Collections.Generic.List<string>();
	[global::ProtoBuf.ProtoMember(2, Name=@"rewardIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> rewardIds
    {
      get { return _rewardIds; }
    }


    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// One item of RpContinuousRechargeQuest.quests: a day number, a gold threshold, a reward list
  /// and a status.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ContinuousRechargeQuest")]
  public class ContinuousRechargeQuest : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// day and needGold are signed ints written as TwosComplement varints. Values from 0 to 127
    /// take one byte, while any negative value takes ten, because the sign is extended to 64 bits.
    /// </summary>
    private int _day;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int day
    {
      get { return _day; }
      set { _day = value; }
    }

    private int _needGold;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"needGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int needGold
    {
      get { return _needGold; }
      set { _needGold = value; }
    }

    /// <summary>
    /// Tag 4 is declared before status, which is tag 3. protobuf-net identifies members only by
    /// number, so source order can change freely, but each tag number must stay fixed for peers to
    /// keep decoding.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.Reward> _rewards = new global::System.Collections.Generic.List<proto_structs.Reward>();
	[global::ProtoBuf.ProtoMember(4, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.Reward> rewards
    {
      get { return _rewards; }
    }

    private ContinuousRechargeQuestStatus _status;
	[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ContinuousRechargeQuestStatus status
    {
      get { return _status; }
      set { _status = value; }
    }


    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Holds required counters, a start and close time, today's amount and a date, plus the list of
  /// per-day quests.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpContinuousRechargeQuest")]
  public class RpContinuousRechargeQuest : global::ProtoBuf.IExtensible
  {
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    private int _additionNeedDay;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"additionNeedDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int additionNeedDay
    {
      get { return _additionNeedDay; }
      set { _additionNeedDay = value; }
    }

    private int _continueDay;
	[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"continueDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int continueDay
    {
      get { return _continueDay; }
      set { _continueDay = value; }
    }

    /// <summary>
    /// startAt and closeAt are long varints. The code gives them no unit, and nothing here checks
    /// that closeAt comes after startAt.
    /// </summary>
    private long _startAt;
	[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"startAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startAt
    {
      get { return _startAt; }
      set { _startAt = value; }
    }

    private long _closeAt;
	[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"closeAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long closeAt
    {
      get { return _closeAt; }
      set { _closeAt = value; }
    }

    /// <summary>
    /// quests is tag 8 although it is declared ahead of tags 6 and 7. Each ContinuousRechargeQuest
    /// is written as a length-prefixed nested message under that tag, once per item.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.ContinuousRechargeQuest> _quests = new global::System.Collections.Generic.List<proto_structs.ContinuousRechargeQuest>();
	[global::ProtoBuf.ProtoMember(8, Name=@"quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.ContinuousRechargeQuest> quests
    {
      get { return _quests; }
    }

    private int _todayRecharge;
	[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"todayRecharge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int todayRecharge
    {
      get { return _todayRecharge; }
      set { _todayRecharge = value; }
    }

    private int _date;
	[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int date
    {
      get { return _date; }
      set { _date = value; }
    }

    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Carries a required title and content and an endAt time after the optional RpData.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpCustomActivityInfo")]
  public class RpCustomActivityInfo : global::ProtoBuf.IExtensible
  {
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// title and content are required strings with no initializer, so they are null on a new
    /// instance until set or read. The optional strings in this namespace start as string.Empty
    /// instead.
    /// </summary>
    private string _title;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }

    private string _content;
	[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }

    private long _endAt;
	[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"endAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endAt
    {
      get { return _endAt; }
      set { _endAt = value; }
    }


    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// One item of RpDailyKingdomQuests.quests: id, position, quality, a nested reward, progress
  /// counters and status, plus the optional jobId and runAt.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyKingdomQuest")]
  public class DailyKingdomQuest : global::ProtoBuf.IExtensible
  {
    private string _questId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"questId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string questId
    {
      get { return _questId; }
      set { _questId = value; }
    }

    private uint _position;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint position
    {
      get { return _position; }
      set { _position = value; }
    }

    private uint _quality;
	[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint quality
    {
      get { return _quality; }
      set { _quality = value; }
    }

    /// <summary>
    /// reward is a required nested Reward with no initializer, so it stays null on a new instance
    /// until assigned or deserialized.
    /// </summary>
    private proto_structs.Reward _reward;
	[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.Reward reward
    {
      get { return _reward; }
      set { _reward = value; }
    }

    /// <summary>
    /// curProcess and maxProcess are independent unsigned values, and nothing here keeps curProcess
    /// at or below maxProcess. A reader computing 3 / 5 = 0.6 has no guarantee that the ratio stays
    /// at or below 1.
    /// </summary>
    private uint _curProcess;
	[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"curProcess", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint curProcess
    {
      get { return _curProcess; }
      set { _curProcess = value; }
    }

    private uint _maxProcess;
	[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"maxProcess", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint maxProcess
    {
      get { return _maxProcess; }
      set { _maxProcess = value; }
    }

    private DailyKingdomQuestStatus _status;
	[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public DailyKingdomQuestStatus status
    {
      get { return _status; }
      set { _status = value; }
    }

    /// <summary>
    /// jobId and runAt are the optional tail of the item. Each initializer equals its DefaultValue
    /// ("" and 0), so unset values are skipped on write and read back as those same defaults when
    /// absent.
    /// </summary>
    private string _jobId = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"jobId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string jobId
    {
      get { return _jobId; }
      set { _jobId = value; }
    }

    /// <summary>
    /// Because 0 is the declared default, a runAt of 0 is never written, so a receiver cannot tell
    /// 0 sent apart from nothing sent.
    /// </summary>
    private long _runAt = default(long);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"runAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long runAt
    {
      get { return _runAt; }
      set { _runAt = value; }
    }
    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Wraps the kingdom quest list with four required uint counters, an updatedAt time and the ids
  /// of claimed rewards.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpDailyKingdomQuests")]
  public class RpDailyKingdomQuests : global::ProtoBuf.IExtensible
  {
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// Getter-only list filled by appending during deserialization; one nested DailyKingdomQuest
    /// message per item under tag 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.DailyKingdomQuest> _quests = new global::System.Collections.Generic.List<proto_structs.DailyKingdomQuest>();
	[global::ProtoBuf.ProtoMember(2, Name=@"quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.DailyKingdomQuest> quests
    {
      get { return _quests; }
    }

    /// <summary>
    /// claimedQty, takenQty, score and freeQty are required, so each is written even when 0. The
    /// class keeps no relation between them and the lengths of the lists.
    /// </summary>
    private uint _claimedQty;
	[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"claimedQty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint claimedQty
    {
      get { return _claimedQty; }
      set { _claimedQty = value; }
    }

    private uint _takenQty;
	[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"takenQty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint takenQty
    {
      get { return _takenQty; }
      set { _takenQty = value; }
    }

    private uint _score;
	[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint score
    {
      get { return _score; }
      set { _score = value; }
    }

    private uint _freeQty;
	[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"freeQty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint freeQty
    {
      get { return _freeQty; }
      set { _freeQty = value; }
    }

    /// <summary>
    /// claimedRewards is tag 8 but is declared before updatedAt, tag 7; as elsewhere, only the
    /// numbers matter on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _claimedRewards = new global::System.Collections.Generic.List<string>();
	[global::ProtoBuf.ProtoMember(8, Name=@"claimedRewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> claimedRewards
    {
      get { return _claimedRewards; }
    }

    private long _updatedAt;
	[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"updatedAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long updatedAt
    {
      get { return _updatedAt; }
      set { _updatedAt = value; }
    }

    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// A minimal quest entry: a numeric id and a DailyQuestStatus, both required.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyQuest")]
  public class DailyQuest : global::ProtoBuf.IExtensible
  {
    private uint _questId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"questId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint questId
    {
      get { return _questId; }
      set { _questId = value; }
    }

    private DailyQuestStatus _status;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public DailyQuestStatus status
    {
      get { return _status; }
      set { _status = value; }
    }

    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Only the RpData header and a list of DailyQuest items.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpDailyQuests")]
  public class RpDailyQuests : global::ProtoBuf.IExtensible
  {
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// quests uses tag 3 and no member here uses tag 2, so a tag 2 field sent by a peer ends up in
    /// the extension store rather than in a property.
    /// </summary>
    private readonly global::System.Collections.Generic.List<proto_structs.DailyQuest> _quests = new global::System.Collections.Generic.List<proto_structs.DailyQuest>();
	[global::ProtoBuf.ProtoMember(3, Name=@"quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<proto_structs.DailyQuest> quests
    {
      get { return _quests; }
    }


    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Holds only seqNum and is embedded as tag 1 in every Rp-prefixed message of this namespace.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpData")]
  public class RpData : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The initializer matches DefaultValue, so a seqNum of 0 is omitted. A non-null RpData with
    /// seqNum 0 is therefore an empty nested message, and the outer message carries it as the two
    /// bytes 0x0A 0x00: tag 1, length 0.
    /// </summary>
    private uint _seqNum = default(uint);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"seqNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(uint))]
    public uint seqNum
    {
      get { return _seqNum; }
      set { _seqNum = value; }
    }
    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Carries a hasUser flag, an optional User and a required token after the optional RpData.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpDeviceReg")]
  public class RpDeviceReg : global::ProtoBuf.IExtensible
  {
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// hasUser is required and user is optional with a null default. Nothing in this class ties the
    /// flag to whether user is set, so readers can check both.
    /// </summary>
    private bool _hasUser;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hasUser", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasUser
    {
      get { return _hasUser; }
      set { _hasUser = value; }
    }

    private proto_structs.User _user = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.User user
    {
      get { return _user; }
      set { _user = value; }
    }

    /// <summary>
    /// token is a required string with no initializer, so it is null until assigned or read.
    /// </summary>
    private string _token;
	[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string token
    {
      get { return _token; }
      set { _token = value; }
    }


    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Names a march only by its required string id after the optional RpData.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpDismissedMassMarch")]
  public class RpDismissedMassMarch : global::ProtoBuf.IExtensible
  {
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    private string _marchId;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"marchId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string marchId
    {
      get { return _marchId; }
      set { _marchId = value; }
    }


    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Carries a single required unsigned count after the optional RpData.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpEnergyBuyTimes")]
  public class RpEnergyBuyTimes : global::ProtoBuf.IExtensible
  {
    private proto_structs.RpData _rpData = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData
    {
      get { return _rpData; }
      set { _rpData = value; }
    }

    private uint _value;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint value
    {
      get { return _value; }
      // Inside the setter, value is the implicit setter parameter, which hides the property of the
      // same name, so this line stores the incoming argument rather than reading the property.
      set { _value = value; }
    }

    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}

namespace proto_structs {

  /// <summary>
  /// Has no RpData: a required name and a required quantity.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EquipmentFragment")]
  public class EquipmentFragment : global::ProtoBuf.IExtensible
  {
    private string _name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// quantity is a signed int, so negative counts can be represented; one costs ten bytes as a
    /// TwosComplement varint, while 0 to 127 cost one.
    /// </summary>
    private int _quantity;
	[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quantity
    {
      get { return _quantity; }
      set { _quantity = value; }
    }

    private ProtoBuf.IExtension extensionObject;
	ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);




  }

}
