/*
 * Carries an RpData at tag 1 and a repeated list of MarchInfo entries at tag 2 for protobuf-net.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpMassMarchList")]
    public class RpMassMarchList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The list is created once and has no setter, so callers fill it with Add. Deserialization
        /// appends into this same instance, and the list is empty rather than null when no entries
        /// arrived.
        /// </summary>
        private readonly List<MarchInfo> _massMarchList = new List<MarchInfo>();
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

        [ProtoMember(2, Name="massMarchList", DataFormat=DataFormat.Default)]
        public List<MarchInfo> massMarchList
        {
            get
            {
                return this._massMarchList;
            }
        }
    }
}
