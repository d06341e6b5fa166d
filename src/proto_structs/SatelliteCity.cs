/*
 * Describes one satellite city by a signed position number and a SatelliteCityType. Both are
 * written as varints under tags 1 and 2. This message has no header field, and unknown fields are
 * kept in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="SatelliteCity")]
    public class SatelliteCity : IExtensible
    {
        private int _satelliteCityPos;
        private SatelliteCityType _satelliteCityType;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// A position of 0 is the default and is skipped. A negative position is written as a
        /// ten-byte varint, since TwosComplement does no zigzag encoding.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="satelliteCityPos", DataFormat=DataFormat.TwosComplement)]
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

        /// <summary>
        /// No DefaultValue is declared; the numeric value is written under tag 2.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="satelliteCityType", DataFormat=DataFormat.TwosComplement)]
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
