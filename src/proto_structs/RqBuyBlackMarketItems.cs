/*
 * Sends a key and a quantity, wrapped with the common RqData block. Both fields are required, and
 * extensionObject keeps any fields not declared here.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqBuyBlackMarketItems")]
    public class RqBuyBlackMarketItems : IExtensible {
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

        private string _key;
        [ProtoMember(2, IsRequired = true, Name = @"key", DataFormat = DataFormat.Default)]
        public string key {
            get {
                return this._key;
            }
            set {
                this._key = value;
            }
        }

        private uint _quantity;
        /// <summary>
        /// Because quantity is a uint it cannot be negative. 0 is still sent as key 0x18 and 0x00
        /// since the field is required, and values up to 127 fit in one byte.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"quantity", DataFormat = DataFormat.TwosComplement)]
        public uint quantity {
            get {
                return this._quantity;
            }
            set {
                this._quantity = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
