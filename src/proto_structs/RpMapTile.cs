/*
 * Describes one map tile as a protobuf-net message: required x and y coordinates, an optional
 * RpData block, and six optional nested objects for a city, a resource, alliance territory, a
 * treasure, a boss summon stronghold and a PVE boss. Each nested object is written only when it is
 * non-null, so a reader tells what a tile holds by checking which of them came back set. Nothing
 * in the class stops several of them from being set at once.
 */
using ProtoBuf;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpMapTile")]
    public class RpMapTile : IExtensible
    {
        private proto_structs.RpData _rpData;
        /// <summary>
        /// x and y are unsigned varints, so a tile at (200, 5) encodes x in two bytes and y in one.
        /// </summary>
        private uint _x;
        private uint _y;
        private proto_structs.MapCity _mapCity;
        private proto_structs.MapResource _mapResource;
        private proto_structs.MapAllianceTerritory _mapAllianceTerritory;
        private proto_structs.MapTreasure _mapTreasure;
        private proto_structs.MapBossSummonStrongHold _mapBossSummonStrongHold;
        private proto_structs.MapBossPve _mapBossPve;
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint x
        {
            get { return _x; }
            set { _x = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint y
        {
            get { return _y; }
            set { _y = value; }
        }

        /// <summary>
        /// DefaultValue(null) with IsRequired false means a null mapCity is left out of the output
        /// entirely, and a message without tag 4 reads back with mapCity null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"mapCity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.MapCity mapCity
        {
            get { return _mapCity; }
            set { _mapCity = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"mapResource", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.MapResource mapResource
        {
            get { return _mapResource; }
            set { _mapResource = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"mapAllianceTerritory", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.MapAllianceTerritory mapAllianceTerritory
        {
            get { return _mapAllianceTerritory; }
            set { _mapAllianceTerritory = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"mapTreasure", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.MapTreasure mapTreasure
        {
            get { return _mapTreasure; }
            set { _mapTreasure = value; }
        }

        /// <summary>
        /// Tags 4 to 9 follow the declaration order of the nested members, and a reader built from
        /// another schema must use the same numbers to find each object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"mapBossSummonStrongHold", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.MapBossSummonStrongHold mapBossSummonStrongHold
        {
            get { return _mapBossSummonStrongHold; }
            set { _mapBossSummonStrongHold = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"mapBossPve", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.MapBossPve mapBossPve
        {
            get { return _mapBossPve; }
            set { _mapBossPve = value; }
        }

        /// <summary>
        /// Unknown tags, such as an object type this class does not declare, are kept here rather
        /// than dropped, so reserializing the tile passes them on.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
