/*
 * Request message with the required RqData header and a required unsigned realmId as fields 1 and
 * 2, serialized through plain properties.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqGetCampStatusList")]
    public class RqGetCampStatusList : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private uint _realmId;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Unsigned varint under key 0x10. realmId 5 is the two bytes 0x10 0x05, and zero is still
        /// sent because the field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"realmId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint realmId
        {
            get { return _realmId; }
            set { _realmId = value; }
        }
        /// <summary>
        /// Keeps unknown incoming fields so that re-serializing writes them back.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
