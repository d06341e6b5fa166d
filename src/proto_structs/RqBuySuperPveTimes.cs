/*
 * Defines a protobuf-net request with three required fields, rqData, lv and qty, and each of them
 * is written even when it is 0.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqBuySuperPveTimes")]
    public partial class RqBuySuperPveTimes : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// A signed varint with no zigzag encoding. Small positive levels take one byte, and
        /// negative ones take ten.
        /// </summary>
        private int _lv;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        /// <summary>
        /// Always serialized as field 3 with key byte 0x18, so a qty of 0 still costs two bytes.
        /// </summary>
        private int _qty;

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"qty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int qty
        {
            get { return _qty; }
            set { _qty = value; }
        }

        /// <summary>
        /// Keeps fields this contract does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
