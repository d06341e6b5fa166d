/*
 * Pairs an optional RpData message with a repeated list of Building messages for protobuf-net.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpBuildingList")]
    public class RpBuildingList : IExtensible
    {
        /// <summary>
        /// rpData stays null unless it is set or received, and null references are skipped when
        /// writing.
        /// </summary>
        private RpData _rpData;
        /// <summary>
        /// The list is created once and has no setter, so code that refreshes buildings must clear
        /// and refill it rather than replace it. protobuf-net appends tag 2 entries to it while
        /// reading.
        /// </summary>
        private readonly List<Building> _buildingList = new List<Building>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="rpData", DataFormat=DataFormat.Default)]
        public RpData rpData
        {
            get
            {
                return this._rpData;
            }
            set
            {
                this._rpData = value;
            }
        }

        [ProtoMember(2, Name="buildingList", DataFormat=DataFormat.Default)]
        public List<Building> buildingList
        {
            get
            {
                return this._buildingList;
            }
        }
    }
}
