/*
 * Defines a protobuf-net claim request that identifies a day by a required signed integer.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqClaimContinuousQuest")]
    public partial class RqClaimContinuousQuest : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// A varint with no zigzag encoding. Day 7 is the two bytes 0x10 0x07, and a negative day
        /// would take eleven bytes with its key.
        /// </summary>
        private int _day;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }

        /// <summary>
        /// Store for unknown fields, created only on demand.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
