/*
 * Describes a building request for protobuf-net with four required fields and one optional
 * cityPosition. Required fields are written on every serialization. cityPosition is written only
 * when it differs from 0, and a message that lacks it reads back as 0, so an explicit 0 cannot be
 * told apart from an absent field.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqBuilding")]
    public partial class RqBuilding : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        private string _buildingId;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"buildingId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string buildingId
        {
            get { return _buildingId; }
            set { _buildingId = value; }
        }

        private string _cityId;

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"cityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cityId
        {
            get { return _cityId; }
            set { _cityId = value; }
        }

        /// <summary>
        /// slot is unsigned, so it encodes as a varint with no sign extension. A slot of 300 takes
        /// the two bytes 0xAC 0x02.
        /// </summary>
        private uint _slot;

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint slot
        {
            get { return _slot; }
            set { _slot = value; }
        }

        /// <summary>
        /// The initializer matches the value named by the DefaultValue attribute. This keeps the
        /// skip-when-default rule in step with the value seen after reading a message that has no
        /// field 5.
        /// </summary>
        private int _cityPosition = default(int);

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"cityPosition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cityPosition
        {
            get { return _cityPosition; }
            set { _cityPosition = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Returns the store for unrecognized fields. It creates the store on demand only when
        /// createIfMissing is true, and otherwise may return null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
