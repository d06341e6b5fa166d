/*
 * Pairs an optional RpData message with a required unsigned status value in a two-field
 * protobuf-net message.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpUseCDKey")]
    public class RpUseCDKey : IExtensible
    {
        /// <summary>
        /// rpData is a nested message reference that stays null when absent and is skipped when
        /// null on write.
        /// </summary>
        private RpData _rpData;
        /// <summary>
        /// status is a uint written as a varint, so the type rules out negative values. IsRequired
        /// makes zero still appear on the wire.
        /// </summary>
        private uint _status;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="rpData", DataFormat=DataFormat.Default)]
        public RpData rpData
        {
            get
            {
                return this._rpData;
            }
            set
            {
                this._rpData = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="status", DataFormat=DataFormat.TwosComplement)]
        public uint status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }
    }
}
