/*
 * Request message with the required RqData header and a required marchId string as fields 1 and 2,
 * serialized by protobuf-net through plain properties.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqGetMassMarchInfo")]
    public class RqGetMassMarchInfo : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _marchId;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Length-delimited UTF-8 under key (2 &lt;&lt; 3) | 2 = 0x12.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"marchId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string marchId
        {
            get { return _marchId; }
            set { _marchId = value; }
        }
        /// <summary>
        /// Created lazily; it holds unknown fields so a read-then-write round trip keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
