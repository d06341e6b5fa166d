/*
 * Request message with the RqData header, an unsigned lastFetchTime and a MailCategory enum as
 * required fields 1 to 3. The two numeric fields go as varints, and both are written even when
 * zero.
 */
namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RqGetMailList")]
    public class RqGetMailList : global::ProtoBuf.IExtensible
    {
        private proto_structs.RqData _rqData;
        private ulong _lastFetchTime;
        private proto_structs.MailCategory _category;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public proto_structs.RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        
        /// <summary>
        /// Unsigned varint under key 0x10. It takes one byte below 128, two bytes for 128 through
        /// 16383, and up to ten bytes for the largest ulong.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastFetchTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ulong lastFetchTime
        {
            get { return _lastFetchTime; }
            set { _lastFetchTime = value; }
        }
        
        /// <summary>
        /// MailCategory is written as the varint of its numeric value under key (3 &lt;&lt; 3) | 0
        /// = 0x18.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"category", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public proto_structs.MailCategory category
        {
            get { return _category; }
            set { _category = value; }
        }
        /// <summary>
        /// Stores fields read from the stream that have no member here, so they are written back
        /// out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
