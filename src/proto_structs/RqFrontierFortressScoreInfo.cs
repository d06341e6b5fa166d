/*
 * Request message whose only content is the required RqData header in field 1, which protobuf-net
 * writes length-prefixed. Unknown fields from the stream are held in the extension object, so they
 * are written back on re-serialization.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqFrontierFortressScoreInfo")]
    public class RqFrontierFortressScoreInfo : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
