/*
 * Pairs an optional RpData message with a required isDuplicated bool in a two-field protobuf-net
 * message.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpCheckAllianceFlag")]
    public class RpCheckAllianceFlag : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// isDuplicated is required, so it is written as a varint 0 or 1 even when false. An
        /// optional field would be left out at its default instead.
        /// </summary>
        private bool _isDuplicated;
        /// <summary>
        /// The extension object keeps any fields outside this contract, so re-serializing the
        /// message carries them through.
        /// </summary>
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

        [ProtoMember(2, IsRequired=true, Name="isDuplicated", DataFormat=DataFormat.Default)]
        public bool isDuplicated
        {
            get
            {
                return this._isDuplicated;
            }
            set
            {
                this._isDuplicated = value;
            }
        }
    }
}
