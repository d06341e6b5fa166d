/*
 * Defines two protobuf-net request messages that both carry an RqData at field tag 1, followed by
 * their own fields. RqFakePayment adds a required string id at tag 2. RqPlayerInfoOperation adds a
 * required PlayerInfoOperationType at tag 2 and two optional strings at tags 3 and 4. Each class
 * implements IExtensible, so fields read from the wire that it does not declare are kept in its
 * extension object and written back out.
 */
using System.ComponentModel;
using ProtoBuf;
using System;

namespace proto_structs
{
    [System.Serializable]
    [ProtoContractAttribute(Name = @"RqFakePayment")]
    public class RqFakePayment : ProtoBuf.IExtensible
    {
        public RqFakePayment() { }

        private RqData _rqData;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        private string _id;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Created on demand by Extensible.GetExtensionObject when createIfMissing is true; holds
        /// fields that this contract does not declare.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [System.Serializable]
    [ProtoContractAttribute(Name = @"RqPlayerInfoOperation")]
    public class RqPlayerInfoOperation : ProtoBuf.IExtensible
    {
        public RqPlayerInfoOperation() { }

        private RqData _rqData;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"rqData", DataFormat = DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }
        private PlayerInfoOperationType _type;
        /// <summary>
        /// TwosComplement writes the enum's integer value as a plain varint.
        /// </summary>
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public PlayerInfoOperationType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _playerIcon = string.Empty;
        /// <summary>
        /// The field starts as the same empty string that DefaultValue names, so protobuf-net skips
        /// writing it while unchanged, and a message without tag 3 leaves it empty rather than
        /// null.
        /// </summary>
        [DefaultValue("")]
        [ProtoMemberAttribute(3, IsRequired = false, Name = @"playerIcon", DataFormat = DataFormat.Default)]
        public string playerIcon
        {
            get { return _playerIcon; }
            set { _playerIcon = value; }
        }
        private string _playerName = string.Empty;
        [DefaultValue("")]
        [ProtoMemberAttribute(4, IsRequired = false, Name = @"playerName", DataFormat = DataFormat.Default)]
        public string playerName
        {
            get { return _playerName; }
            set { _playerName = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
