/*
 * Carries an optional RpData message, a repeated list of CampStatus entries and one required
 * CampType named recommended, as a protobuf-net message.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpCampStatusList")]
    public class RpCampStatusList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The recommended field is declared before the list but carries tag 3. Declaration order
        /// does not affect the wire; only tag numbers count.
        /// </summary>
        private CampType _recommended;
        /// <summary>
        /// The list is never null and cannot be replaced. Reading appends each tag 2 CampStatus,
        /// and each of those entries also has its own per-entry recommended flag.
        /// </summary>
        private readonly List<CampStatus> _campList = new List<CampStatus>();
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

        [ProtoMember(2, Name="campList", DataFormat=DataFormat.Default)]
        public List<CampStatus> campList
        {
            get
            {
                return this._campList;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="recommended", DataFormat=DataFormat.TwosComplement)]
        public CampType recommended
        {
            get
            {
                return this._recommended;
            }
            set
            {
                this._recommended = value;
            }
        }
    }
}
