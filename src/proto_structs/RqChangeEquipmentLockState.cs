/*
 * Carries a request to set the lock flag of one equipment id, using protobuf-net with all three
 * fields required.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqChangeEquipmentLockState")]
    public partial class RqChangeEquipmentLockState : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        /// <summary>
        /// A length-delimited string. A null value is not a valid choice here because the field is
        /// required.
        /// </summary>
        private string _eqid;

        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"eqid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string eqid
        {
            get { return _eqid; }
            set { _eqid = value; }
        }

        /// <summary>
        /// A bool encodes as a varint of 0 or 1. Being required, false is still written, as 0x18
        /// 0x00, so the receiver always gets an explicit state.
        /// </summary>
        private bool _isLock;

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name = @"isLock", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isLock
        {
            get { return _isLock; }
            set { _isLock = value; }
        }

        /// <summary>
        /// Lazily created store for unknown wire fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
