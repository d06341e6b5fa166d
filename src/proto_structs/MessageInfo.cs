/*
 * Carries a chat message as protobuf-net data: a required text string and useI18n flag, plus three
 * optional nested messages. Those nested messages are absent from the wire whenever they are null.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="MessageInfo")]
    public class MessageInfo : IExtensible
    {
        /// <summary>
        /// The nested members default to null. protobuf-net writes a nested message only when its
        /// reference is non-null, and an absent field leaves the reference null after reading.
        /// Callers must check messageI18nInfo, shareInfo and trans for null before using them.
        /// </summary>
        private string _chatMessage;
        private bool _useI18n;
        private I18nContent _messageI18nInfo;
        private ChatShareInfo _shareInfo;
        private TextWithTrans _trans;
        /// <summary>
        /// Holds fields that this contract does not declare. Extensible.GetExtensionObject creates
        /// it lazily and only when createIfMissing is true, and re-serializing the message keeps
        /// those fields.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="chatMessage", DataFormat=DataFormat.Default)]
        public string chatMessage
        {
            get
            {
                return this._chatMessage;
            }
            set
            {
                this._chatMessage = value;
            }
        }

        /// <summary>
        /// useI18n is a required bool, written as a varint 0 or 1 even when false.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="useI18n", DataFormat=DataFormat.Default)]
        public bool useI18n
        {
            get
            {
                return this._useI18n;
            }
            set
            {
                this._useI18n = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(3, IsRequired=false, Name="messageI18nInfo", DataFormat=DataFormat.Default)]
        public I18nContent messageI18nInfo
        {
            get
            {
                return this._messageI18nInfo;
            }
            set
            {
                this._messageI18nInfo = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(4, IsRequired=false, Name="shareInfo", DataFormat=DataFormat.Default)]
        public ChatShareInfo shareInfo
        {
            get
            {
                return this._shareInfo;
            }
            set
            {
                this._shareInfo = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(5, IsRequired=false, Name="trans", DataFormat=DataFormat.Default)]
        public TextWithTrans trans
        {
            get
            {
                return this._trans;
            }
            set
            {
                this._trans = value;
            }
        }
    }
}
