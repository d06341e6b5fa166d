/*
 * Carries one alliance validation failure as a protobuf-net message: an AllianceValidateType under
 * tag 1 and a text message under tag 2. An empty message is omitted and reads back as "".
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceValidateError")]
    public class AllianceValidateError : IExtensible
    {
        /// <summary>
        /// The enum has no DefaultValue attribute, unlike the message string.
        /// </summary>
        private AllianceValidateType _type;
        /// <summary>
        /// Starts as "" so a reader that never received field 2 still gets a non-null string.
        /// </summary>
        private string _message = "";
        private IExtension extensionObject;
        /// <summary>
        /// Keeps unrecognised incoming fields for round-tripping.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public AllianceValidateType type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="message", DataFormat=DataFormat.Default)]
        public string message
        {
            get
            {
                return this._message;
            }
            set
            {
                this._message = value;
            }
        }
    }
}
