/*
 * Reports one CampType entry with two flags as a protobuf-net message, and RpCampStatusList
 * carries a list of these.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="CampStatus")]
    public class CampStatus : IExtensible
    {
        /// <summary>
        /// The enum is tagged TwosComplement, so it travels as its underlying integer value in a
        /// varint.
        /// </summary>
        private CampType _campType;
        /// <summary>
        /// recommended is optional with a declared default of false, so protobuf-net leaves it out
        /// when false and a missing field reads back as false. enabled is required and is written
        /// either way.
        /// </summary>
        private bool _recommended;
        private bool _enabled;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="campType", DataFormat=DataFormat.TwosComplement)]
        public CampType campType
        {
            get
            {
                return this._campType;
            }
            set
            {
                this._campType = value;
            }
        }

        [DefaultValue(false), ProtoMember(2, IsRequired=false, Name="recommended", DataFormat=DataFormat.Default)]
        public bool recommended
        {
            get
            {
                return this._recommended;
            }
            set
            {
                this._recommended = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="enabled", DataFormat=DataFormat.Default)]
        public bool enabled
        {
            get
            {
                return this._enabled;
            }
            set
            {
                this._enabled = value;
            }
        }
    }
}
