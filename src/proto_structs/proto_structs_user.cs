/*
 * Defines protobuf-net message contracts for player item buffs, march and building jobs,
 * short-term activity records and short-term reward info. The Rp-prefixed classes each carry an
 * optional rpData at tag 1, followed by their payload at tags 2 and up. Every class implements
 * IExtensible by keeping an extension object, so protobuf-net can hold fields it does not
 * recognise. Collection members are readonly lists created with the object, so the deserializer
 * adds decoded entries into them instead of assigning new lists.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace proto_structs {
  [Serializable, ProtoContract(Name = "RpPlayerItemBuffList")]
  public class RpPlayerItemBuffList : IExtensible {
    private RpData _rpData;
    /// <summary>
    /// Tag 1 is optional with a null default, so when rpData is null nothing is written for it, and
    /// decoded messages that omit it leave the property null.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// The list is created here and has no setter, so it is never null. Decoding adds one item per
    /// repeated tag-2 entry, and a message with no entries leaves it empty. To change its contents,
    /// callers mutate this list, for example with Clear and AddRange.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlayerItemBuffInfo> _bufflists =
        new global::System.Collections.Generic.List<PlayerItemBuffInfo>();
    [ProtoMember(2, Name = @"bufflists", DataFormat = DataFormat.Default)]
    public List<PlayerItemBuffInfo> bufflists {
      get { return _bufflists; }
    }

    /// <summary>
    /// This stays null until GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private IExtension extensionObject;
    /// <summary>
    /// The interface is implemented explicitly, so the method is reached only through an
    /// IExtensible reference. Extensible.GetExtensionObject creates the backing store on demand,
    /// using the ref field above.
    /// </summary>
    IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name = "RpPlayerItemBuffUpdate")]
  public class RpPlayerItemBuffUpdate : IExtensible {
    private RpData _rpData;
    [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    private PlayerItemBuffInfo _buffinfo = null;
    /// <summary>
    /// Unlike rpData, tag 2 is declared required, yet the field starts null, so callers assign
    /// buffinfo before the message is serialized.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"buffinfo", DataFormat = DataFormat.Default)]
    public PlayerItemBuffInfo buffinfo {
      get { return _buffinfo; }
      set { _buffinfo = value; }
    }

    private IExtension extensionObject;
    IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name = "RpPlayerJobs")]
  public class RpPlayerJobs : IExtensible {
    private RpData _rpData;
    [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// marchJobs (tag 2) and buildingJobs (tag 3) are independent repeated fields, and either may
    /// be empty while the other has entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MarchJob> _marchJobs = new global::System.Collections.Generic.List<MarchJob>();
    [ProtoMember(2, Name = @"marchJobs", DataFormat = DataFormat.Default)]
    public List<MarchJob> marchJobs {
      get { return _marchJobs; }
    }

    private readonly global::System.Collections.Generic.List<BuildingJob> _buildingJobs = new global::System.Collections.Generic.List<BuildingJob>();
    [ProtoMember(3, Name = @"buildingJobs", DataFormat = DataFormat.Default)]
    public List<BuildingJob> buildingJobs {
      get { return _buildingJobs; }
    }

    private IExtension extensionObject;
    IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name = "PlayerShortermActivityRecord")]
  public class PlayerShortermActivityRecord : IExtensible {
    private string _id;
    [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
    public string id {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// The repeated bools are not marked packed, so each entry is written as its own key and
    /// varint. Three entries take 2 bytes each, 6 bytes in all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<bool> _claimedStatus = new global::System.Collections.Generic.List<bool>();
    [ProtoMember(2, Name = @"claimedStatus", DataFormat = DataFormat.Default)]
    public List<bool> claimedStatus {
      get { return _claimedStatus; }
    }

    private Int32 _process;
    /// <summary>
    /// TwosComplement writes a plain varint. A value of 5 takes one byte, while a negative value
    /// such as -1 is sign-extended and takes ten bytes.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"process", DataFormat = DataFormat.TwosComplement)]
    public Int32 process {
      get { return _process; }
      set { _process = value; }
    }
    private Int64 _updatedAt;
    /// <summary>
    /// Each 7 bits of magnitude adds a varint byte. A value below 128 takes one byte, and one near
    /// 1.7e12 (41 bits) takes six.
    /// </summary>
    [ProtoMember(4, IsRequired = true, Name = @"updatedAt", DataFormat = DataFormat.TwosComplement)]
    public Int64 updatedAt {
      get { return _updatedAt; }
      set { _updatedAt = value; }
    }
    private IExtension extensionObject;
    IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name = "RpPlayerShortermActivityRecord")]
  public class RpPlayerShortermActivityRecord : IExtensible {
    private RpData _rpData;
    [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    private PlayerShortermActivityRecord _record = null;
    /// <summary>
    /// The record is required at tag 2 but starts null, so it is set before serializing.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"record", DataFormat = DataFormat.Default)]
    public PlayerShortermActivityRecord record {
      get { return _record; }
      set { _record = value; }
    }
    private IExtension extensionObject;
    IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name = "RpPlayerShortermActivityRecordList")]
  public class RpPlayerShortermActivityRecordList : IExtensible {
    private RpData _rpData;
    [ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// The decoded order of records follows their order in the message stream.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlayerShortermActivityRecord> _list = new global::System.Collections.Generic.List<PlayerShortermActivityRecord>();
    [ProtoMember(2, Name = @"list", DataFormat = DataFormat.Default)]
    public List<PlayerShortermActivityRecord> list {
      get { return _list; }
    }
    private IExtension extensionObject;
    IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [Serializable, ProtoContract(Name = "PlayerShortermRewardInfo")]
  public class PlayerShortermRewardInfo : IExtensible {
    /// <summary>
    /// Unlike the Rp-prefixed classes, this type has no rpData. Its rewards take tag 1 and param
    /// takes tag 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Reward> _rewards = new global::System.Collections.Generic.List<Reward>();
    [ProtoMember(1, Name = @"rewards", DataFormat = DataFormat.Default)]
    public List<Reward> rewards {
      get { return _rewards; }
    }

    private Int32 _param;
    /// <summary>
    /// param is required and holds 0 until it is assigned, so an unset value is still written as 0.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"param", DataFormat = DataFormat.TwosComplement)]
    public Int32 param {
      get { return _param; }
      set { _param = value; }
    }
    private IExtension extensionObject;
    IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
