/*
 * Declares two required fields, the rqData message and the giftId string, on a partial
 * protobuf-net contract. Unknown field numbers are stored in extensionObject.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqAllianceGiftOperation")]
    public partial class RqAllianceGiftOperation : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Has no initializer and no DefaultValue, so giftId is null until set. Like rqData, it is
        /// declared required on the wire.
        /// </summary>
        private string _giftId;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"giftId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string giftId
        {
            get { return _giftId; }
            set { _giftId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
