/*
 * Request message with the required RqData header and a repeated list of unsigned block ids,
 * serialized by protobuf-net.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqFrontierFortressWarfareInfo")]
    public class RqFrontierFortressWarfareInfo : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        /// <summary>
        /// Created once and exposed only through a getter. protobuf-net fills it by calling Add, so
        /// deserializing into an existing instance appends to what is already there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _blockid = new global::System.Collections.Generic.List<uint>();
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Not packed: each element is written as its own key 0x10 plus a varint. Ids 5 and 300
        /// give 0x10 0x05 0x10 0xAC 0x02, and an empty list writes nothing for field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"blockid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> blockid
        {
            get { return _blockid; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
