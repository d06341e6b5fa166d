/*
 * Protobuf-net message pairing a cityId string (tag 1) with unsigned x and y values (tags 2 and
 * 3). Each field is optional, and a value equal to its default is not serialized, so an
 * all-default instance with no extension data encodes to zero bytes.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RelocateItemArgs")]
    public class RelocateItemArgs : IExtensible
    {
        private string _cityId = "";
        private uint _x;
        private uint _y;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="cityId", DataFormat=DataFormat.Default)]
        public string cityId
        {
            get
            {
                return this._cityId;
            }
            set
            {
                this._cityId = value;
            }
        }

        /// <summary>
        /// The uint is written as a varint: x = 300 becomes key 0x10 followed by bytes 0xAC 0x02,
        /// and x = 0 is omitted.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="x", DataFormat=DataFormat.TwosComplement)]
        public uint x
        {
            get
            {
                return this._x;
            }
            set
            {
                this._x = value;
            }
        }

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="y", DataFormat=DataFormat.TwosComplement)]
        public uint y
        {
            get
            {
                return this._y;
            }
            set
            {
                this._y = value;
            }
        }
    }
}
