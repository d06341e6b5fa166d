/*
 * Declares the messages for a trade port draw. RqDrawTradePort is the request; it names a resource
 * type and a cost type and carries a required rqData message. RpTradePortIndex reports free and
 * vip counts plus a list of TradePortBaseValue pairs. RpDrawTradePortResult returns a multiple.
 * Both replies hold an optional rpData message instead of a required one. Unknown fields in any of
 * the four types are kept in a per-object extension store.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace proto_structs {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqDrawTradePort")]
  public class RqDrawTradePort : pb::IExtensible {
    /// <summary>
    /// Required field 1. The Default format writes this nested message length-delimited.
    /// </summary>
    private proto_structs.RqData _rqData;
    /// <summary>
    /// Declared with the same type and TwosComplement format as TradePortBaseValue.resType, so both
    /// appear on the wire in the same form.
    /// </summary>
    private proto_structs.ResourceType _resType;
    /// <summary>
    /// Required uint, field 3. It is sent even when zero.
    /// </summary>
    private uint _costType;
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public proto_structs.RqData rqData {
      get { return _rqData; }
      set { _rqData = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public proto_structs.ResourceType resType {
      get { return _resType; }
      set { _resType = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"costType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint costType {
      get { return _costType; }
      set { _costType = value; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpTradePortIndex")]
  public class RpTradePortIndex : pb::IExtensible {
    private proto_structs.RpData _rpData;
    /// <summary>
    /// Field 4 on the wire even though it is declared second. Encoding follows ProtoMember numbers,
    /// not field order.
    /// </summary>
    private readonly scg::List<proto_structs.TradePortBaseValue> _baseValue = new scg::List<proto_structs.TradePortBaseValue>();
    private uint _freeTimes;
    private uint _vipTimes;
    private pb::IExtension extensionObject;

    /// <summary>
    /// Optional with DefaultValue(null). A null rpData is left out, and a reader gets null back
    /// when the field is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// freeTimes and vipTimes are required, so a count of zero is still sent rather than dropped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"freeTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint freeTimes {
      get { return _freeTimes; }
      set { _freeTimes = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"vipTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint vipTimes {
      get { return _vipTimes; }
      set { _vipTimes = value; }
    }

    [global::ProtoBuf.ProtoMember(4, Name=@"baseValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<proto_structs.TradePortBaseValue> baseValue {
      get { return _baseValue; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RpDrawTradePortResult")]
  public class RpDrawTradePortResult : pb::IExtensible {
    private proto_structs.RpData _rpData;
    /// <summary>
    /// Required uint, field 2. A zero multiple is still written.
    /// </summary>
    private uint _multiple;
    private pb::IExtension extensionObject;

    /// <summary>
    /// Same optional-null rule as RpTradePortIndex.rpData.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rpData", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public proto_structs.RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"multiple", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint multiple {
      get { return _multiple; }
      set { _multiple = value; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  /// Pairs a resource type with a uint value. Nothing in the type prevents the same resType from
  /// appearing twice in RpTradePortIndex.baseValue.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TradePortBaseValue")]
  public class TradePortBaseValue : pb::IExtensible {
    private proto_structs.ResourceType _resType;
    private uint _value;
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"resType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public proto_structs.ResourceType resType {
      get { return _resType; }
      set { _resType = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint value {
      get { return _value; }
      set { _value = value; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  #endregion

}

#endregion Designer generated code
