/*
 * Records one gold-mine payment as a protobuf-net message: a string id, two unsigned 64-bit stamps
 * under tags 2 and 4, and a day count under tag 3. The class only stores and exposes these values
 * and does no arithmetic between them.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="PaymentGoldMineRec")]
    public class PaymentGoldMineRec : IExtensible
    {
        private string _id = "";
        private ulong _buyAt;
        private uint _lastDays;
        private ulong _claimAt;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.Default)]
        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// A 64-bit varint grows with its value: 2^40 needs 41 bits and so six bytes, while a zero
        /// is not written at all because it equals the default.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="buyAt", DataFormat=DataFormat.TwosComplement)]
        public ulong buyAt
        {
            get
            {
                return this._buyAt;
            }
            set
            {
                this._buyAt = value;
            }
        }

        /// <summary>
        /// lastDays is a uint, so it cannot hold a negative count; values up to 127 take one byte.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="lastDays", DataFormat=DataFormat.TwosComplement)]
        public uint lastDays
        {
            get
            {
                return this._lastDays;
            }
            set
            {
                this._lastDays = value;
            }
        }

        /// <summary>
        /// claimAt uses the same encoding as buyAt and starts at zero in a new instance, so an
        /// unset stamp and a stored zero look the same to a reader.
        /// </summary>
        [DefaultValue(0L), ProtoMember(4, IsRequired=false, Name="claimAt", DataFormat=DataFormat.TwosComplement)]
        public ulong claimAt
        {
            get
            {
                return this._claimAt;
            }
            set
            {
                this._claimAt = value;
            }
        }
    }
}
