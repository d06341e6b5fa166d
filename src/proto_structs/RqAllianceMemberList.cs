/*
 * Carries a paged member-list request: the shared RqData block plus a page number. Both are
 * required, so protobuf-net writes them even when page is zero. Unknown fields read from the wire
 * are kept in extensionObject and written back out when the object is serialized again.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqAllianceMemberList")]
    public class RqAllianceMemberList : IExtensible {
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

        private uint _page;
        /// <summary>
        /// Encoded as a plain varint under key 0x10, so page 3 becomes the bytes 0x10 0x03.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"page", DataFormat = DataFormat.TwosComplement)]
        public uint page {
            get {
                return this._page;
            }
            set {
                this._page = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
