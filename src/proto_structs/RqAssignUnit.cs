/*
 * Holds a city id, a general id, a unit type, a quantity and a level, wrapped with the common
 * RqData block. All six fields are required and written every time. Ids and type are strings, and
 * the numbers are varints. extensionObject holds any fields not declared here.
 */
namespace proto_structs {
    using System;

    using ProtoBuf;

    [Serializable, ProtoContract(Name = @"RqAssignUnit")]
    public class RqAssignUnit : IExtensible {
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

        private string _cityId;
        [ProtoMember(2, IsRequired = true, Name = @"cityId", DataFormat = DataFormat.Default)]
        public string cityId {
            get {
                return this._cityId;
            }
            set {
                this._cityId = value;
            }
        }

        private string _generalId;
        [ProtoMember(3, IsRequired = true, Name = @"generalId", DataFormat = DataFormat.Default)]
        public string generalId {
            get {
                return this._generalId;
            }
            set {
                this._generalId = value;
            }
        }

        private string _type;
        /// <summary>
        /// type is free text rather than an enum, so a value the receiver does not recognise still
        /// encodes here without complaint.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"type", DataFormat = DataFormat.Default)]
        public string type {
            get {
                return this._type;
            }
            set {
                this._type = value;
            }
        }

        private ulong _quantity;
        /// <summary>
        /// quantity is a ulong varint, so 300 encodes as key 0x28 then 0xAC 0x02.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"quantity", DataFormat = DataFormat.TwosComplement)]
        public ulong quantity {
            get {
                return this._quantity;
            }
            set {
                this._quantity = value;
            }
        }

        private int _level;
        /// <summary>
        /// A level of 0 is still sent, since the field is required.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level {
            get {
                return this._level;
            }
            set {
                this._level = value;
            }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
