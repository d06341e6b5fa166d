/*
 * Request message that carries the required RqData header and a required id string as fields 1 and
 * 2, mapped by protobuf-net to plain properties.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqGetFortuneWheelFreeTimes")]
    public class RqGetFortuneWheelFreeTimes : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _id;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Encoded as key 0x12, then the byte length, then the UTF-8 bytes of the id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Unknown fields read from a stream are stored here so they survive a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
