/*
 * Pairs a required blockId with a list of MapResource entries and an optional RpData block in one
 * protobuf-net message; its tags line up with those of RpMapCities.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RpMapResources")]
    public class RpMapResources : IExtensible
    {
        private proto_structs.RpData _rpData;
        /// <summary>
        /// Required, so a blockId of 0 is still written instead of being dropped as a default.
        /// </summary>
        private uint _blockId;
        /// <summary>
        /// Never null and only filled by adding; entries keep the order they had on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<proto_structs.MapResource> _mapResources = new global::System.Collections.Generic.List<proto_structs.MapResource>();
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

        /// <summary>
        /// Get-only: protobuf-net fills the existing list rather than assigning a new one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"mapResources", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<proto_structs.MapResource> mapResources
        {
            get { return _mapResources; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
