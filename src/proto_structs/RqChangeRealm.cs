/*
 * Defines a protobuf-net request that names a target realm by unsigned id. rqData and
 * targetRealmId are both required.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqChangeRealm")]
    public partial class RqChangeRealm : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Sent as an unsigned varint under key 0x10. A realm id of 200 takes two bytes, 0xC8 0x01.
        /// </summary>
        private uint _targetRealmId;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"targetRealmId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint targetRealmId
        {
            get { return _targetRealmId; }
            set { _targetRealmId = value; }
        }

        /// <summary>
        /// Keeps unrecognized fields so they round-trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
