/*
 * Describes an item purchase request for protobuf-net: a required name string and an optional
 * quantity that is left off the wire when 0.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqBuyItem")]
    public partial class RqBuyItem : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Written as a length-delimited UTF-8 string. A name of three ASCII characters costs the
        /// key byte 0x12, a length byte of 3, and the three bytes.
        /// </summary>
        private string _name;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Left out when 0, so a reader that gets no field 3 sees 0 rather than any other fallback.
        /// </summary>
        private int _quantity = default(int);

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }

        /// <summary>
        /// Retains unrecognized fields across a read and a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
