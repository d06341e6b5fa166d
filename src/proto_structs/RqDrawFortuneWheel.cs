/*
 * Request message with the RqData header, an id string, an int times count and a bool isFree flag
 * as required fields 1 to 4. protobuf-net reads and writes each field through its get/set
 * property.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqDrawFortuneWheel")]
    public class RqDrawFortuneWheel : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _id;
        private int _times;
        private bool _isFree;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        /// <summary>
        /// Non-zigzag varint: times 10 is one byte after key 0x18, while a negative count takes ten
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }
        
        /// <summary>
        /// Because the field is required, false is still sent as key 0x20 then 0x00; true is sent
        /// as 0x20 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isFree", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isFree
        {
            get { return _isFree; }
            set { _isFree = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
