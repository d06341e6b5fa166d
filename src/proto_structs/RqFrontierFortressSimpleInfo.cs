/*
 * Request message that holds nothing but the required RqData header as field 1, key 0x0A. Any
 * other field read from a stream is kept by the extension object instead of being dropped.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqFrontierFortressSimpleInfo")]
    public class RqFrontierFortressSimpleInfo : global::ProtoBuf.IExtensible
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
