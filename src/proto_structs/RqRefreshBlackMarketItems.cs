/*
 * Sends a required boolean type next to the common RqData block. extensionObject keeps unknown
 * fields.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqRefreshBlackMarketItems")]
    public class RqRefreshBlackMarketItems : IExtensible {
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

        private bool _type;
        /// <summary>
        /// The bool goes out as a one-byte varint, 0 or 1, after key 0x10. It is written even when
        /// false because the field is required.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.Default)]
        public bool type {
            get {
                return this._type;
            }
            set {
                this._type = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
