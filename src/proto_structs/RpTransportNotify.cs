/*
 * Carries three optional fields: an rpData message, a receiver flag and a playerName string.
 * protobuf-net reads and writes them through their numbered ProtoMember attributes.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpTransportNotify")]
    public class RpTransportNotify : IExtensible
    {
        private RpData _rpData;
        private bool _receiver;
        /// <summary>
        /// Starts as the empty string to match the DefaultValue of "" on field 3. An unset name is
        /// therefore not written, and it is still "" rather than null after reading a payload that
        /// lacks it.
        /// </summary>
        private string _playerName = "";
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

        /// <summary>
        /// A bool goes out as a one-byte varint, 1 for true. False equals the DefaultValue and is
        /// skipped, so a missing field 2 reads back as false.
        /// </summary>
        [DefaultValue(false), ProtoMember(2, IsRequired=false, Name="receiver", DataFormat=DataFormat.TwosComplement)]
        public bool receiver
        {
            get
            {
                return this._receiver;
            }
            set
            {
                this._receiver = value;
            }
        }

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="playerName", DataFormat=DataFormat.Default)]
        public string playerName
        {
            get
            {
                return this._playerName;
            }
            set
            {
                this._playerName = value;
            }
        }
    }
}
