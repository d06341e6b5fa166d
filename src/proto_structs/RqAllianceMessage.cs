/*
 * Holds an alliance message to send: a recipient type, an optional recipient string, a subject and
 * content, alongside the common RqData block. Every field except recipients is required and always
 * written. Recipients is optional and defaults to an empty string. Unknown fields land in
 * extensionObject for round trips.
 */
namespace proto_structs {
    using System;
    using System.ComponentModel;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqAllianceMessage")]
    public class RqAllianceMessage : IExtensible {
        private RqData _rqData;
        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData {
            get {
                return this._rqData;
            }
            set {
                this._rqData = value;
            }
        }

        private AllianceMessageRecipientType _recipientType;
        /// <summary>
        /// Written as a varint of the enum's integer value under key 0x10.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"recipientType", DataFormat = DataFormat.TwosComplement)]
        public AllianceMessageRecipientType recipientType {
            get {
                return this._recipientType;
            }
            set {
                this._recipientType = value;
            }
        }

        /// <summary>
        /// Initialised to string.Empty to match the DefaultValue below, so a freshly built message
        /// and a decoded one missing field 3 both read as empty rather than null. protobuf-net
        /// omits the field while it still equals "".
        /// </summary>
        private string _recipients = string.Empty;
        [ProtoMember(3, IsRequired = false, Name = @"recipients", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string recipients {
            get {
                return this._recipients;
            }
            set {
                this._recipients = value;
            }
        }

        private string _subject;
        [ProtoMember(4, IsRequired = true, Name = @"subject", DataFormat = DataFormat.Default)]
        public string subject {
            get {
                return this._subject;
            }
            set {
                this._subject = value;
            }
        }

        private string _content;
        [ProtoMember(5, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content {
            get {
                return this._content;
            }
            set {
                this._content = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
