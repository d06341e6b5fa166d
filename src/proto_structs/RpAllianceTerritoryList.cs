/*
 * Protobuf-net message combining an optional RpData (tag 1), an isCityInTerritory flag (tag 2) and
 * a repeated AllianceTerritory list (tag 3).
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpAllianceTerritoryList")]
    public class RpAllianceTerritoryList : IExtensible
    {
        private RpData _rpData;
        private bool _isCityInTerritory;
        private readonly List<AllianceTerritory> _list = new List<AllianceTerritory>();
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

        /// <summary>
        /// False is the default and is not written. True goes out as key 0x10 followed by 0x01.
        /// </summary>
        [DefaultValue(false), ProtoMember(2, IsRequired=false, Name="isCityInTerritory", DataFormat=DataFormat.TwosComplement)]
        public bool isCityInTerritory
        {
            get
            {
                return this._isCityInTerritory;
            }
            set
            {
                this._isCityInTerritory = value;
            }
        }

        /// <summary>
        /// There is no setter, so protobuf-net fills this readonly list in place. It is empty,
        /// never null, when no tag-3 entries arrive, and reusing an instance appends to it.
        /// </summary>
        [ProtoMember(3, Name="list", DataFormat=DataFormat.Default)]
        public List<AllianceTerritory> list
        {
            get
            {
                return this._list;
            }
        }
    }
}
