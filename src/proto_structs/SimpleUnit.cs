/*
 * A small protobuf-net message pairing a signed 32-bit position with a signed 64-bit quantity,
 * both required.
 */
using System;

namespace proto_structs
{    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SimpleUnit")]
    public class SimpleUnit : global::ProtoBuf.IExtensible
    {
        public SimpleUnit() {}

        private int _pos;
        /// <summary>
        /// TwosComplement writes signed values as plain varints rather than zigzag. A negative pos
        /// or quantity therefore takes ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private long _quantity;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
