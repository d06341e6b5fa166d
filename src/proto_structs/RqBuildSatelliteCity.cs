/*
 * Maps a satellite-city build request onto protobuf-net, where the contract name, the field
 * numbers 1 to 4 and the formats on the attributes fix the wire layout. Renumbering or retyping a
 * member therefore breaks compatibility with any peer that reads the same schema. All four fields
 * are required, so each one is written even when it holds its default, such as a satelliteCityPos
 * of 0.
 */
using System;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqBuildSatelliteCity")]
    public partial class RqBuildSatelliteCity : global::ProtoBuf.IExtensible
    {
        private RqData _rqData;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RqData rqData
        {
            get { return _rqData; }
            set { _rqData = value; }
        }

        private string _cityId;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"cityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cityId
        {
            get { return _cityId; }
            set { _cityId = value; }
        }

        /// <summary>
        /// TwosComplement encodes a plain varint. A position of 3 takes one byte, while a negative
        /// value takes ten because it is sign-extended to 64 bits.
        /// </summary>
        private int _satelliteCityPos;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"satelliteCityPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int satelliteCityPos
        {
            get { return _satelliteCityPos; }
            set { _satelliteCityPos = value; }
        }

        private SatelliteCityType _satelliteCityType;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"satelliteCityType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public SatelliteCityType satelliteCityType
        {
            get { return _satelliteCityType; }
            set { _satelliteCityType = value; }
        }

        /// <summary>
        /// Holds fields read from the wire that match no member here, so they survive a
        /// read-then-write round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
