/*
 * Protobuf-net message with three fields: a cityId string (tag 1), an int position (tag 2) and a
 * SatelliteCityType enum (tag 3). The serializer sets and reads them through the properties, and
 * unknown tags go into the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RebuildSatelliteCityItemArgs")]
    public class RebuildSatelliteCityItemArgs : IExtensible
    {
        private string _cityId = "";
        private int _satelliteCityPos;
        private SatelliteCityType _satelliteCityType;
        private IExtension extensionObject;
        /// <summary>
        /// Leaves extensionObject null until protobuf-net asks with createIfMissing true, so a
        /// message without unknown fields allocates nothing extra.
        /// </summary>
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

        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative position takes ten bytes.
        /// A value of 0 is the default and is skipped.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="satelliteCityPos", DataFormat=DataFormat.TwosComplement)]
        public int satelliteCityPos
        {
            get
            {
                return this._satelliteCityPos;
            }
            set
            {
                this._satelliteCityPos = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="satelliteCityType", DataFormat=DataFormat.TwosComplement)]
        public SatelliteCityType satelliteCityType
        {
            get
            {
                return this._satelliteCityType;
            }
            set
            {
                this._satelliteCityType = value;
            }
        }
    }
}
