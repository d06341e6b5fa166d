/*
 * Request message that combines the RqData header, fortress and march team identifiers, a start
 * point given as unsigned X and Y, and a MarchStartPositionType enum, as required fields 1 to 6.
 * protobuf-net reads and writes each field through its property. The coordinates and the enum go
 * as varints, and the header and ids go length-delimited. Because every field is required, a zero
 * coordinate or a zero enum value is still sent.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqFrontierFortressMarch")]
    public class RqFrontierFortressMarch : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _fortressId;
        private string _marchTeamId;
        /// <summary>
        /// Unsigned, so a coordinate can never be negative on the wire; each coordinate is encoded
        /// on its own.
        /// </summary>
        private uint _fromX;
        private uint _fromY;
        private proto_structs.MarchStartPositionType _positionType;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"fortressId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string fortressId
        {
            get { return _fortressId; }
            set { _fortressId = value; }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string marchTeamId
        {
            get { return _marchTeamId; }
            set { _marchTeamId = value; }
        }
        
        /// <summary>
        /// Varint example: fromX 1000 encodes as 0xE8 0x07 after key (4 &lt;&lt; 3) | 0 = 0x20.
        /// Values up to 127 fit in one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"fromX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fromX
        {
            get { return _fromX; }
            set { _fromX = value; }
        }
        
        /// <summary>
        /// Same encoding under key (5 &lt;&lt; 3) | 0 = 0x28.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"fromY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint fromY
        {
            get { return _fromY; }
            set { _fromY = value; }
        }
        
        /// <summary>
        /// The enum is written as the varint of its numeric value under key (6 &lt;&lt; 3) | 0 =
        /// 0x30.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"positionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public proto_structs.MarchStartPositionType positionType
        {
            get { return _positionType; }
            set { _positionType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
