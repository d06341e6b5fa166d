/*
 * Pairs an integer identifier with an unsigned endAt value in a two-field protobuf-net message.
 * Both fields are required, so both are always written.
 */
using ProtoBuf;
using System;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="Boost")]
    public class Boost : IExtensible
    {
        /// <summary>
        /// The id is a signed int encoded as a plain varint, so any negative id takes ten bytes on
        /// the wire instead of being zigzag-compressed.
        /// </summary>
        private int _id;
        private uint _endAt;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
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

        [ProtoMember(2, IsRequired=true, Name="endAt", DataFormat=DataFormat.TwosComplement)]
        public uint endAt
        {
            get
            {
                return this._endAt;
            }
            set
            {
                this._endAt = value;
            }
        }
    }
}
