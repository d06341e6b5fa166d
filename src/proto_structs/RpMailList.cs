/*
 * Returns the mail summaries for one MailCategory, along with an optional RpData block, as a
 * protobuf-net message with unknown tags kept in the extension object.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpMailList")]
    public class RpMailList : IExtensible
    {
        private proto_structs.RpData _rpData;
        /// <summary>
        /// Readonly and non-null; an empty mailList sends nothing under tag 3 and reads back as an
        /// empty list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.MailSummary> _mailList = new global::System.Collections.Generic.List<proto_structs.MailSummary>();
        /// <summary>
        /// category is an enum sent as a varint; as a required member it is written even at the
        /// enum's zero value, so it appears in every message this class writes.
        /// </summary>
        private proto_structs.MailCategory _category;
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"category", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public proto_structs.MailCategory category
        {
            get { return _category; }
            set { _category = value; }
        }
        [global::ProtoBuf.ProtoMember(3, Name = @"mailList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.MailSummary> mailList
        {
            get { return _mailList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
