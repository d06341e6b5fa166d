/*
 * Request message with the RqData header, a required tileId and an optional lastId string as
 * fields 1 to 3. Only lastId can be left off the wire, and it falls back to its declared default
 * when absent.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqFFortressLogList")]
    public class RqFFortressLogList : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _tileId;
        /// <summary>
        /// Initialized to the same value as the DefaultValue attribute below, so a message that
        /// omits field 3 deserializes to that default rather than null.
        /// </summary>
        private string _lastId = "";
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tileId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string tileId
        {
            get { return _tileId; }
            set { _tileId = value; }
        }
        
        /// <summary>
        /// Optional with a declared default. protobuf-net skips writing lastId when it equals that
        /// default; otherwise it writes key (3 &lt;&lt; 3) | 2 = 0x1A, then the length, then the
        /// UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lastId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string lastId
        {
            get { return _lastId; }
            set { _lastId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
