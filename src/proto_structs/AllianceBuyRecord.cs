/*
 * Protocol-buffer message pairing an unsigned id with a signed quantity, serialized by
 * protobuf-net from the attributes below.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceBuyRecord")]
    public class AllianceBuyRecord : IExtensible
    {
        private uint _id;
        private int _quantity;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="id", DataFormat=DataFormat.TwosComplement)]
        public uint id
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
        /// quantity is a signed int sent as a plain varint rather than ZigZag. A negative value
        /// such as -1 is sign-extended and takes ten bytes on the wire, while 5 takes one.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="quantity", DataFormat=DataFormat.TwosComplement)]
        public int quantity
        {
            get
            {
                return this._quantity;
            }
            set
            {
                this._quantity = value;
            }
        }
    }
}
