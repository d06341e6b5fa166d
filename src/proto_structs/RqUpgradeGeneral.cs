/*
 * Request message with the required RqData header, a generalId string and an int times count,
 * numbered 1, 3 and 4 on the wire. protobuf-net reads and writes each field through its property.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqUpgradeGeneral")]
    public class RqUpgradeGeneral : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _generalId;
        private int _times;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Field number 3, not 2, so its key is (3 &lt;&lt; 3) | 2 = 0x1A. A field 2 read from a
        /// stream has no member here and goes to the extension object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"generalId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string generalId
        {
            get { return _generalId; }
            set { _generalId = value; }
        }
        
        /// <summary>
        /// Non-zigzag varint under key 0x20: times 3 is one byte, and a negative value takes ten
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
