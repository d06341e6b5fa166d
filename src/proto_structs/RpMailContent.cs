/*
 * Pairs a report notification id with its MailContent, plus an optional RpData block, as a
 * protobuf-net message. Both data fields are required, and rpData is dropped from the output when
 * null.
 */
using ProtoBuf;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpMailContent")]
    public class RpMailContent : IExtensible
    {
        private proto_structs.RpData _rpData;
        private string _reportNotificationId;
        private proto_structs.MailContent _mailContent;
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        /// <summary>
        /// Required, so reportNotificationId is written on every serialization rather than skipped
        /// at its default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"reportNotificationId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string reportNotificationId
        {
            get { return _reportNotificationId; }
            set { _reportNotificationId = value; }
        }

        /// <summary>
        /// mailContent is a nested message, serialized in place as a length-prefixed block under
        /// tag 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"mailContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.MailContent mailContent
        {
            get { return _mailContent; }
            set { _mailContent = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
