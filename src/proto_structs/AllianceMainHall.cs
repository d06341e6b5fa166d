/*
 * Protocol-buffer message with a single uint level at tag 1, serialized by protobuf-net. A level
 * of 0 equals its DefaultValue and is left off the wire, so a zero-level object with no extension
 * data encodes to an empty message.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceMainHall")]
    public class AllianceMainHall : IExtensible
    {
        private uint _level;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement)]
        public uint level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }
    }
}
