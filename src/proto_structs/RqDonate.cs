/*
 * Sends amounts of wood, silver and food and a value named item in one request, alongside the
 * common RqData block. All four values are required 64-bit varints, so each is sent even when
 * zero. Unknown fields go to extensionObject.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqDonate")]
    public class RqDonate : IExtensible {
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

        private ulong _wood;
        /// <summary>
        /// Each value has its own tag, 2 through 5. Donating only silver 1000 still writes wood,
        /// food and item as zero, with silver encoded as key 0x18 then 0xE8 0x07.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"wood", DataFormat = DataFormat.TwosComplement)]
        public ulong wood {
            get {
                return this._wood;
            }
            set {
                this._wood = value;
            }
        }

        private ulong _silver;
        [ProtoMember(3, IsRequired = true, Name = @"silver", DataFormat = DataFormat.TwosComplement)]
        public ulong silver {
            get {
                return this._silver;
            }
            set {
                this._silver = value;
            }
        }

        private ulong _food;
        [ProtoMember(4, IsRequired = true, Name = @"food", DataFormat = DataFormat.TwosComplement)]
        public ulong food {
            get {
                return this._food;
            }
            set {
                this._food = value;
            }
        }

        private ulong _item;
        /// <summary>
        /// item is a number rather than an id string and is encoded like the resource amounts.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"item", DataFormat = DataFormat.TwosComplement)]
        public ulong item {
            get {
                return this._item;
            }
            set {
                this._item = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
