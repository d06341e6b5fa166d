/*
 * Defines a protobuf-net request that identifies a city by a required string id alongside the
 * required rqData.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqCity")]
    public partial class RqCity : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Written under key 0x12 as a length-prefixed string in every message.
        /// </summary>
        private string _cityId;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"cityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cityId
        {
            get { return _cityId; }
            set { _cityId = value; }
        }

        /// <summary>
        /// Holds unknown fields for round-tripping.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
