/*
 * Request message with the required RqData header in field 1 and a required tileId string in field
 * 2, mapped by protobuf-net through plain properties.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqFFortressDetails")]
    public class RqFFortressDetails : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _tileId;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Written length-delimited as UTF-8 under key (2 &lt;&lt; 3) | 2 = 0x12.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tileId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string tileId
        {
            get { return _tileId; }
            set { _tileId = value; }
        }
        /// <summary>
        /// Created on demand; it holds fields read from the stream that have no member here, so
        /// they survive a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
