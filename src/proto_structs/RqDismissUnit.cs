/*
 * Request message with the RqData header, an unsigned quantity, a target identifier, a level and a
 * type string as fields 1 to 5. All five are marked required, so protobuf-net writes the numeric
 * fields even when they are zero. The strings and the header go length-delimited, and the two
 * numbers go as varints.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqDismissUnit")]
    public class RqDismissUnit : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private ulong _quantity;
        private string _targetId;
        private int _level;
        private string _type;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Plain unsigned varint under key (2 &lt;&lt; 3) | 0 = 0x10. For example, quantity 300
        /// encodes as 0xAC 0x02, and the largest ulong takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"targetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string targetId
        {
            get { return _targetId; }
            set { _targetId = value; }
        }
        
        /// <summary>
        /// TwosComplement on an int is a varint without zigzag. Level 5 takes one byte after key
        /// 0x20, but any negative level is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
