/*
 * Carries a list of LuckDrawRecord entries and an optional RpData block as a protobuf-net message.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpLuckDrawRecords")]
    public class RpLuckDrawRecords : IExtensible
    {
        private proto_structs.RpData _rpData;
        
        /// <summary>
        /// Created once and never reassigned; each record read from the wire is appended, so an
        /// empty message yields an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.LuckDrawRecord> _recs = new global::System.Collections.Generic.List<proto_structs.LuckDrawRecord>();
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }
        [global::ProtoBuf.ProtoMember(2, Name = @"recs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.LuckDrawRecord> recs
        {
            get { return _recs; }
        }

        /// <summary>
        /// Hands protobuf-net the store for unknown fields, creating it only when createIfMissing
        /// is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
