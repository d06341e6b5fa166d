/*
 * Declares three small messages. LevelInfo pairs a signed level with a 64-bit quantity. Unit holds
 * an ordered list of LevelInfo entries. User carries an id, a realm id and a creation time, plus
 * two optional fields. Only User's totalCharge and rated may be omitted from the wire: both fall
 * back to zero or false when absent. Each type keeps unrecognized fields in a lazily created
 * extension store.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace proto_structs {
  #region Messages
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LevelInfo")]
  public class LevelInfo : pb::IExtensible {
    /// <summary>
    /// Signed int with TwosComplement encoding, so a negative Level costs ten bytes.
    /// </summary>
    private int _Level;
    /// <summary>
    /// ulong varint. Values of 2^63 and up take the full ten bytes.
    /// </summary>
    private ulong _Quantity;
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Level {
      get { return _Level; }
      set { _Level = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong Quantity {
      get { return _Quantity; }
      set { _Quantity = value; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Unit")]
  public class Unit : pb::IExtensible {
    /// <summary>
    /// Never null and append-only during parsing. Two entries with the same Level are both kept, in
    /// wire order.
    /// </summary>
    private readonly scg::List<proto_structs.LevelInfo> _LevelList = new scg::List<proto_structs.LevelInfo>();
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, Name=@"LevelList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<proto_structs.LevelInfo> LevelList {
      get { return _LevelList; }
    }

    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"User")]
  public class User : pb::IExtensible {
    private string _id;
    /// <summary>
    /// currentRealmId and createdAt are required, so zero values are still written.
    /// </summary>
    private uint _currentRealmId;
    private ulong _createdAt;
    /// <summary>
    /// Optional field 4. The field starts at zero and DefaultValue matches it, so a zero
    /// totalCharge is not written and an absent one reads back as zero.
    /// </summary>
    private ulong _totalCharge = default(ulong);
    /// <summary>
    /// Same default rule for field 5: false is omitted, and absence reads as false.
    /// </summary>
    private bool _rated = default(bool);
    private pb::IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string id {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currentRealmId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint currentRealmId {
      get { return _currentRealmId; }
      set { _currentRealmId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"createdAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong createdAt {
      get { return _createdAt; }
      set { _createdAt = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"totalCharge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(ulong))]
    public ulong totalCharge {
      get { return _totalCharge; }
      set { _totalCharge = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rated", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
    public bool rated {
      get { return _rated; }
      set { _rated = value; }
    }

    /// <summary>
    /// Returns the unknown-field store, creating it only when createIfMissing is true.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) {
      return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  #endregion

}

#endregion Designer generated code
