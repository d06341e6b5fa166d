/*
 * A protobuf-net message contract for one realm. Fields 1 to 6 are marked required, field 7 is a
 * repeated list of PlayerInRealm, and fields 8 and 9 are optional. Each property is a plain getter
 * and setter over a private backing field, so no validation or conversion happens on assignment.
 * The extension object keeps any fields this contract does not declare.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ProtoBuf.Meta;

namespace proto_structs
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Realm")]
  public class Realm : global::ProtoBuf.IExtensible
  {
    private uint _id;
    /// <summary>
    /// TwosComplement writes the value as an ordinary varint rather than a zigzag encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private Locale _locale;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"locale", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Locale locale
    {
      get { return _locale; }
      set { _locale = value; }
    }
    private RealmStatus _status;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public RealmStatus status
    {
      get { return _status; }
      set { _status = value; }
    }
    private ulong _openAt;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"openAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong openAt
    {
      get { return _openAt; }
      set { _openAt = value; }
    }
    private bool _hasPlayer;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"hasPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasPlayer
    {
      get { return _hasPlayer; }
      set { _hasPlayer = value; }
    }
    /// <summary>
    /// The list is readonly and has no setter, so it is never null. protobuf-net adds decoded items
    /// to this same instance, and callers fill it through the getter.
    /// </summary>
    private readonly System.Collections.Generic.List<global::proto_structs.PlayerInRealm> _playerList = new System.Collections.Generic.List<global::proto_structs.PlayerInRealm>();
    [global::ProtoBuf.ProtoMember(7, Name=@"playerList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public System.Collections.Generic.List<global::proto_structs.PlayerInRealm> playerList
    {
      get { return _playerList; }
    }
  
    private int _zoneOffset = default(int);
    /// <summary>
    /// With DefaultValue 0, protobuf-net may leave this field out when the value is 0. After a
    /// round trip, a reader cannot tell an absent offset from an explicit zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"zoneOffset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zoneOffset
    {
      get { return _zoneOffset; }
      set { _zoneOffset = value; }
    }
    private bool _showNewLabel = default(bool);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"showNewLabel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool showNewLabel
    {
      get { return _showNewLabel; }
      set { _showNewLabel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Creates the extension store only when createIfMissing is true. protobuf-net keeps
    /// unrecognised field numbers there so they are written back on re-serialisation.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
