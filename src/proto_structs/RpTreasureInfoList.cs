/*
 * Carries an optional rpData message and a repeated list of TreasureInfo entries as field 2. Each
 * entry is written as its own field-2 record, in list order.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpTreasureInfoList")]
    public class RpTreasureInfoList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// Never null and has no setter, so callers fill it with Add. An empty list writes nothing
        /// for field 2, and deserializing adds to whatever entries are already here.
        /// </summary>
        private readonly List<TreasureInfo> _list = new List<TreasureInfo>();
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

        [ProtoMember(2, Name="list", DataFormat=DataFormat.Default)]
        public List<TreasureInfo> list
        {
            get
            {
                return this._list;
            }
        }
    }
}
