/*
 * Common header carried as field 1 by the request messages alongside it, holding a sequence
 * number, a device id and a log id. Every member is optional with a default, so a fresh RqData
 * serializes to zero bytes until one of them is set.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace proto_structs
{
    [SerializableAttribute()]
    [ProtoContract(Name = @"RqData")]
    public class RqData : object, IExtensible
    {
        private uint _seqNum;
        private string _deviceId = string.Empty;
        private string _logId = string.Empty;
        private IExtension extensionObject;

        public RqData() { }

        /// <summary>
        /// A seqNum of 0 matches DefaultValue and is omitted, while 5 would be written as tag 1
        /// with a one-byte varint.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoMember(1, IsRequired = false, Name = @"seqNum", DataFormat = DataFormat.TwosComplement)]
        public uint seqNum
        {
            get { return _seqNum; }
            set { _seqNum = value; }
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = @"deviceId", DataFormat = DataFormat.Default)]
        public string deviceId
        {
            get { return _deviceId; }
            set { _deviceId = value; }
        }

        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"logId", DataFormat = DataFormat.Default)]
        public string logId
        {
            get { return _logId; }
            set { _logId = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
