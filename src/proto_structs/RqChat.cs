/*
 * Defines a chat request for protobuf-net with five required fields and two optional ones.
 * Required strings and enums are written on every serialization. chatMessage and shareInfo default
 * to null and are written only when set, so a plain text message can leave both out and a receiver
 * then reads them as null.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqChat")]
    public partial class RqChat : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Length-delimited UTF-8, so the byte count on the wire can exceed the character count for
        /// non-ASCII text.
        /// </summary>
        private string _msg;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string msg
        {
            get { return _msg; }
            set { _msg = value; }
        }

        private string _channel;

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string channel
        {
            get { return _channel; }
            set { _channel = value; }
        }

        /// <summary>
        /// Both enums in this class are written as varints of their integer values.
        /// </summary>
        private ChatChannelType _channelType;

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"channelType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ChatChannelType channelType
        {
            get { return _channelType; }
            set { _channelType = value; }
        }

        private ChatMsgType _msgType;

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name = @"msgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ChatMsgType msgType
        {
            get { return _msgType; }
            set { _msgType = value; }
        }

        /// <summary>
        /// Raw bytes, written length-delimited and only when not null. A message without field 6
        /// leaves this field null.
        /// </summary>
        private byte[] _chatMessage = default(byte[]);

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"chatMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] chatMessage
        {
            get { return _chatMessage; }
            set { _chatMessage = value; }
        }

        /// <summary>
        /// A nested message written under field 7 only when assigned. When it is null it is
        /// skipped, and it reads back as null.
        /// </summary>
        private ChatShareInfo _shareInfo = default(ChatShareInfo);

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"shareInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ChatShareInfo shareInfo
        {
            get { return _shareInfo; }
            set { _shareInfo = value; }
        }

        /// <summary>
        /// Carries any fields the receiver does not recognize through to a later write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
