/*
 * Request message with the required RqData header in field 1 and a required reportNotificationId
 * string in field 2, serialized by protobuf-net through the properties.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqGetMailContent")]
    public class RqGetMailContent : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _reportNotificationId;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Written as key (2 &lt;&lt; 3) | 2 = 0x12, then the length and UTF-8 bytes. The field is
        /// required, so it is written on every serialization.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reportNotificationId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string reportNotificationId
        {
            get { return _reportNotificationId; }
            set { _reportNotificationId = value; }
        }
        /// <summary>
        /// Holds incoming fields that have no member in this class.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
