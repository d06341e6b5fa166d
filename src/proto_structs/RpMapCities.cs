/*
 * Pairs a required blockId with a list of MapCity entries and an optional RpData block in one
 * protobuf-net message.
 */
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpMapCities")]
    public class RpMapCities : IExtensible
    {
        private proto_structs.RpData _rpData;
        /// <summary>
        /// blockId is an unsigned varint, so values up to 127 fit in one byte and 128 needs two.
        /// </summary>
        private uint _blockId;
        /// <summary>
        /// Each MapCity is nested as its own length-prefixed entry under tag 3 and appended to this
        /// list in wire order on read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.MapCity> _mapCities = new global::System.Collections.Generic.List<proto_structs.MapCity>();
        private IExtension extensionObject;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public proto_structs.RpData rpData
        {
            get { return _rpData; }
            set { _rpData = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"blockId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint blockId
        {
            get { return _blockId; }
            set { _blockId = value; }
        }

        [global::ProtoBuf.ProtoMember(3, Name = @"mapCities", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.MapCity> mapCities
        {
            get { return _mapCities; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
