/*
 * Defines a protobuf-net request that submits one key string together with the required rqData.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqUseCDKey")]
    public partial class RqUseCDKey : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// Sent as a length-delimited string in every message, because the field is required.
        /// </summary>
        private string _cdkey;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"cdkey", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cdkey
        {
            get { return _cdkey; }
            set { _cdkey = value; }
        }

        /// <summary>
        /// Lazily created store for unrecognized fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
