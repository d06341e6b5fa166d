/*
 * Protocol-buffer message wrapping just a playerId string at tag 1 for protobuf-net. An empty id
 * matches its DefaultValue and is not written, so such a message serializes to nothing, and
 * reading it back leaves the "" set by the field initializer.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceMemberShortcut")]
    public class AllianceMemberShortcut : IExtensible
    {
        private string _playerId = "";
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="playerId", DataFormat=DataFormat.Default)]
        public string playerId
        {
            get
            {
                return this._playerId;
            }
            set
            {
                this._playerId = value;
            }
        }
    }
}
