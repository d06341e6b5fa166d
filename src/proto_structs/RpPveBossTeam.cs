/*
 * Pairs an RpData at tag 1 with a repeated list of unsigned unit quantities at tag 2.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpPveBossTeam")]
    public class RpPveBossTeam : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// IsPacked is not set, so each uint is written with its own field key and varint. For
        /// example, three quantities write three keys.
        /// </summary>
        private readonly List<uint> _unitQty = new List<uint>();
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

        [ProtoMember(2, Name="unitQty", DataFormat=DataFormat.TwosComplement)]
        public List<uint> unitQty
        {
            get
            {
                return this._unitQty;
            }
        }
    }
}
