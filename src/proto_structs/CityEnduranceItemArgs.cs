/*
 * Carries a single string, a city id under tag 1, as a protobuf-net message; it starts empty, is
 * left off the wire while it equals that empty default, and any unknown fields are kept in the
 * extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="CityEnduranceItemArgs")]
    public class CityEnduranceItemArgs : IExtensible
    {
        private string _cityId = "";
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="cityId", DataFormat=DataFormat.Default)]
        public string cityId
        {
            get
            {
                return this._cityId;
            }
            set
            {
                this._cityId = value;
            }
        }
    }
}
