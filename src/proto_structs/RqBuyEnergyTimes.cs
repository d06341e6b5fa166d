/*
 * Defines a protobuf-net request whose two required fields, rqData and an unsigned value, are both
 * written on every serialization.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqBuyEnergyTimes")]
    public partial class RqBuyEnergyTimes : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Because the property is itself named value, the word value inside the setter refers to
        /// the implicit setter argument, not to this property. The assignment stores the incoming
        /// argument.
        /// </summary>
        private uint _value;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Preserves wire fields that this contract does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
