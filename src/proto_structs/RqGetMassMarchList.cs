/*
 * Request message with the required RqData header and a required MassMarchType enum as fields 1
 * and 2, serialized by protobuf-net.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqGetMassMarchList")]
    public class RqGetMassMarchList : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private proto_structs.MassMarchType _type;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// The enum goes as the varint of its numeric value under key (2 &lt;&lt; 3) | 0 = 0x10.
        /// Because the field is required, the zero value is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public proto_structs.MassMarchType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Holds incoming fields that have no member in this class.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
