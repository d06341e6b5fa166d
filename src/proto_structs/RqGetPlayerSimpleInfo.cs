/*
 * Request message with the required RqData header in field 1 and a required playerId string in
 * field 2, serialized by protobuf-net through plain properties.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqGetPlayerSimpleInfo")]
    public class RqGetPlayerSimpleInfo : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _playerId;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Key 0x12, then the length, then the UTF-8 bytes of the id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string playerId
        {
            get { return _playerId; }
            set { _playerId = value; }
        }
        /// <summary>
        /// Created lazily; it holds unknown incoming fields so they survive re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
