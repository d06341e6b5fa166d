/*
 * Serializes a purchase request with protobuf-net, with the same layout as the alliance variant:
 * required rqData and id, and an optional quantity.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqBuyArenaWare")]
    public partial class RqBuyArenaWare : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Written as a varint in every message. A negative id is still accepted, but it takes ten
        /// bytes on the wire.
        /// </summary>
        private int _id;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Only written when nonzero. A quantity of 5 adds the two bytes 0x18 0x05 to the message.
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
        /// Created lazily when unknown fields arrive, and null otherwise.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
