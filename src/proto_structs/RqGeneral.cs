/*
 * Request message with the required RqData header in field 1 and a required generalId string in
 * field 3.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqGeneral")]
    public class RqGeneral : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _generalId;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Field number 3, not 2, so the wire key is (3 &lt;&lt; 3) | 2 = 0x1A. A field 2 arriving
        /// from a stream has no member here, so protobuf-net stores it in the extension object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"generalId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string generalId
        {
            get { return _generalId; }
            set { _generalId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
