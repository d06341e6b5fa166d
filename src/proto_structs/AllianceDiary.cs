/*
 * Protocol-buffer message holding a string Id and an unsigned 64-bit CreatedAt value, mapped by
 * protobuf-net from the attributes on its properties.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceDiary")]
    public class AllianceDiary : IExtensible
    {
        private string _Id = "";
        private ulong _CreatedAt;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="Id", DataFormat=DataFormat.Default)]
        public string Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }

        /// <summary>
        /// CreatedAt is a ulong written as a varint, so small values stay short on the wire while
        /// the full 64-bit range still fits in at most ten bytes. A value of 0 matches the default
        /// and is skipped.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="CreatedAt", DataFormat=DataFormat.TwosComplement)]
        public ulong CreatedAt
        {
            get
            {
                return this._CreatedAt;
            }
            set
            {
                this._CreatedAt = value;
            }
        }
    }
}
