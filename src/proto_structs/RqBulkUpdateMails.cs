/*
 * Defines a protobuf-net request that applies one MailOperation to a batch of mail ids, with an
 * optional category. The operation and rqData are required, the ids form a repeated field, and the
 * category is written only when it differs from its declared default.
 */
using System;
using System.Collections.Generic;

namespace proto_structs
{


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqBulkUpdateMails")]
    public partial class RqBulkUpdateMails : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// The enum travels as the varint of its underlying integer value.
        /// </summary>
        private MailOperation _operation;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"operation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MailOperation operation
        {
            get { return _operation; }
            set { _operation = value; }
        }

        /// <summary>
        /// The list is read-only and created inline, so it is never null. Callers add ids to it
        /// instead of assigning a new list, and protobuf-net fills it by appending each incoming
        /// field-3 entry. Each id goes out as its own length-delimited entry, so an empty list
        /// writes nothing and duplicates are kept in order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _mailIds = new global::System.Collections.Generic.List<string>();

        [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"mailIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> mailIds
        {
            get { return _mailIds; }
        }


        /// <summary>
        /// The DefaultValue attribute marks MAIL_CATEGORY_NONE as the value that is left off the
        /// wire. A message without field 4 leaves this field at its initial default(MailCategory).
        /// </summary>
        private MailCategory _category = default(MailCategory);

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"category", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MailCategory.MAIL_CATEGORY_NONE)]
        public MailCategory category
        {
            get { return _category; }
            set { _category = value; }
        }

        /// <summary>
        /// Keeps unrecognized fields so they are written back out on the next serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
