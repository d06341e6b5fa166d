/*
 * Defines two protobuf-net message contracts: a black market list reply and a chat message reply.
 * Each begins with an optional rpData at tag 1, followed by its own payload fields. The
 * ProtoMember attributes fix each field's wire tag, whether it is required, and its integer
 * encoding, so changing a tag number breaks compatibility with peers. Each class keeps
 * unrecognised fields in an extension store through IExtensible, so they are carried through a
 * read-then-write.
 */
namespace proto_structs {
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"RpBlackMarketList")]
  public class RpBlackMarketList : global::ProtoBuf.IExtensible {
    private RpData _rpData;

    /// <summary>
    /// Optional: while rpData is null, nothing is written for tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    /// <summary>
    /// The list is created with the object and has no setter. It is therefore never null,
    /// deserialization adds entries to it, and callers change its contents in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BlackMarketItem> _items = new global::System.Collections.Generic.List<BlackMarketItem>();

    /// <summary>
    /// Repeated field: each item is written under tag 2, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, Name = @"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BlackMarketItem> items {
      get { return _items; }
    }

    private long _lastRefreshTime;

    /// <summary>
    /// IsRequired makes this value written even when it is 0. TwosComplement is a plain varint, so
    /// a negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"lastRefreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastRefreshTime {
      get { return _lastRefreshTime; }
      set { _lastRefreshTime = value; }
    }

    private uint _currentRefreshTimes;

    /// <summary>
    /// Written as a varint even when zero, because it is required.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"currentRefreshTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public uint currentRefreshTimes {
      get { return _currentRefreshTimes; }
      set { _currentRefreshTimes = value; }
    }

    /// <summary>
    /// Stays null until GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Explicit interface member that hands the field by ref to the library helper, which creates
    /// the store on demand.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  /// <summary>
  ///     聊天消息
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContractAttribute(Name = @"RpChatMessage")]
  public class RpChatMessage : global::ProtoBuf.IExtensible {
    private RpData _rpData;

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpData rpData {
      get { return _rpData; }
      set { _rpData = value; }
    }

    private ChatMsgType _msgType;

    /// <summary>
    /// The enum is written as the varint of its numeric value.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"msgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChatMsgType msgType {
      get { return _msgType; }
      set { _msgType = value; }
    }

    private ChatChannelType _chatChannelType;

    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"chatChannelType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChatChannelType chatChannelType {
      get { return _chatChannelType; }
      set { _chatChannelType = value; }
    }

    private string _chatChannel;

    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"chatChannel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string chatChannel {
      get { return _chatChannel; }
      set { _chatChannel = value; }
    }

    private bool _isSystem;

    /// <summary>
    /// Required, so false is still written rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name = @"isSystem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isSystem {
      get { return _isSystem; }
      set { _isSystem = value; }
    }

    private RpPlayerInfo _senderPlayerInfo;

    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"senderPlayerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public RpPlayerInfo senderPlayerInfo {
      get { return _senderPlayerInfo; }
      set { _senderPlayerInfo = value; }
    }

    private ulong _sendAt;

    [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true, Name = @"sendAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ulong sendAt {
      get { return _sendAt; }
      set { _sendAt = value; }
    }

    private MessageInfo _messageInfo;

    [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, Name = @"messageInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MessageInfo messageInfo {
      get { return _messageInfo; }
      set { _messageInfo = value; }
    }

    /// <summary>
    /// The initial value "" matches the DefaultValue below. An empty id is therefore left out of
    /// the output, and a message without tag 9 reads back as "".
    /// </summary>
    private string _msgId = "";

    [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"msgId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string msgId {
      get { return _msgId; }
      set { _msgId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// This is the same lazy extension store as in the black market list reply.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
