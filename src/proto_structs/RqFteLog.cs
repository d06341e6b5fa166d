/*
 * Request message with the RqData header, a deviceId string and a step string as required fields 1
 * to 3. protobuf-net writes all three length-delimited through the properties.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqFteLog")]
    public class RqFteLog : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _deviceId;
        private string _step;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Key (2 &lt;&lt; 3) | 2 = 0x12, followed by the length and the UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"deviceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string deviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }
        
        /// <summary>
        /// Key (3 &lt;&lt; 3) | 2 = 0x1A. Step is carried as text, not as a number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"step", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string step
        {
            get { return _step; }
            set { _step = value; }
        }
        /// <summary>
        /// Holds fields read from the stream that have no member here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
