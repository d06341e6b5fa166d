/*
 * Requests one page of alliance raid history: a required RqData at field 1 and a required page
 * number at field 2. Unknown fields are kept in extensionObject.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqAllianceRaidHistoryList")]
    public class RqAllianceRaidHistoryList : IExtensible {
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
        /// Because page is a uint it cannot be negative. Page 0 is still written because the field
        /// is required.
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
