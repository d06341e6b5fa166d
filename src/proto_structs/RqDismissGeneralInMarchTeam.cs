/*
 * Request message that carries the shared RqData header and three string identifiers, for city,
 * march team and general, as protobuf-net fields 1 to 4. Each property is a plain get/set over its
 * backing field, and protobuf-net serializes through those properties. Every member is marked
 * required, so protobuf-net writes each one even when it holds its default value. Fields read from
 * a stream that have no matching member are kept in the extension object.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqDismissGeneralInMarchTeam")]
    public class RqDismissGeneralInMarchTeam : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private string _cityId;
        private string _marchTeamId;
        private string _generalId;
        
        /// <summary>
        /// RqData is a nested message written length-prefixed, so its key byte is (1 &lt;&lt; 3) |
        /// 2 = 0x0A, followed by the byte length of the encoded header.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cityId
        {
            get { return _cityId; }
            set { _cityId = value; }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string marchTeamId
        {
            get { return _marchTeamId; }
            set { _marchTeamId = value; }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"generalId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string generalId
        {
            get { return _generalId; }
            set { _generalId = value; }
        }
        /// <summary>
        /// Created lazily by Extensible.GetExtensionObject when createIfMissing is true; it holds
        /// unknown fields so that a read-then-write round trip keeps them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
