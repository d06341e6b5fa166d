/*
 * Carries a building unlock request for protobuf-net. rqData and slotId are required and always
 * written, while cityPosition is optional and defaults to 0.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqBuildingUnlock")]
    public partial class RqBuildingUnlock : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Field 2 is written as an unsigned varint. Its key byte on the wire is 0x10: field number
        /// 2 shifted left three bits, plus wire type 0.
        /// </summary>
        private uint _slotId;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"slotId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint slotId
        {
            get { return _slotId; }
            set { _slotId = value; }
        }

        /// <summary>
        /// At 0 this field is left out of the output. A negative position such as -1 is written,
        /// but it costs ten bytes because TwosComplement sign-extends it.
        /// </summary>
        private int _cityPosition = default(int);

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"cityPosition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cityPosition
        {
            get { return _cityPosition; }
            set { _cityPosition = value; }
        }

        /// <summary>
        /// Stays null until protobuf-net meets an unknown field or GetExtensionObject is called
        /// with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
