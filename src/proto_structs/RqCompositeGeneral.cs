/*
 * Request message for combining a general of a given type. It carries the RqData header, a type
 * string and a fragment quantity, uniFragQty. Every member is required and written on each
 * serialization.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqCompositeGeneral")]
    public class RqCompositeGeneral : object, IExtensible
    {
        private RqData _rqData;
        private string _type;
        private uint _uniFragQty;
        private IExtension extensionObject;

        public RqCompositeGeneral() { }


        [ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Tag 3 is a varint, and because the property is uint it cannot carry a negative quantity.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"uniFragQty", DataFormat = DataFormat.TwosComplement)]
        public uint uniFragQty
        {
            get { return _uniFragQty; }
            set { _uniFragQty = value; }
        }
        /// <summary>
        /// Extension storage is created only when protobuf-net asks with createIfMissing set.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
