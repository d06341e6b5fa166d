/*
 * Request message with the RqData header, a type string, a times count and a LuckDrawPrice enum as
 * required fields 1 to 4. The count and the enum go as varints, and the rest go length-delimited.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqDrawLucky")]
    public class RqDrawLucky : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _type;
        private int _times;
        private proto_structs.LuckDrawPrice _ptype;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }
        
        /// <summary>
        /// Non-zigzag varint under key 0x18: a count of 1 is the single byte 0x01, and a negative
        /// count takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }
        
        /// <summary>
        /// The enum is written as the varint of its numeric value under key (4 &lt;&lt; 3) | 0 =
        /// 0x20, and it is written even for the zero value because the field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ptype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public proto_structs.LuckDrawPrice ptype
        {
            get { return _ptype; }
            set { _ptype = value; }
        }
        /// <summary>
        /// Unknown incoming fields are stored here so that re-serializing writes them back.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
