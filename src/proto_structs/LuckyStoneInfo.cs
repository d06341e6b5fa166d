/*
 * Carries one type name and its count as a protobuf-net message, keeping any unknown fields in an
 * extension object so they survive a read and rewrite.
 */
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LuckyStoneInfo")]
    public class LuckyStoneInfo : IExtensible
    {
        private string _type;
        private int _count;
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// TwosComplement writes count as a plain varint, so a count of 5 takes one byte while a
        /// negative value such as -1 takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
