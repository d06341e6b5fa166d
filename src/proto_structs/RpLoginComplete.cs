/*
 * Carries a required sequence number and an optional RpData block as a protobuf-net message.
 */
using ProtoBuf;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpLoginComplete")]
    public class RpLoginComplete : IExtensible
    {
        private proto_structs.RpData _rpData;
        private uint _seqNum;
        private IExtension extensionObject;
        /// <summary>
        /// Both attributes sit in one bracket here; DefaultValue(null) lets protobuf-net skip
        /// rpData when it is null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }
        /// <summary>
        /// Required, so a seqNum of 0 is still written, as two bytes: the key for tag 2 and a
        /// single zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"seqNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint seqNum
        {
            get { return _seqNum; }
            set { _seqNum = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
