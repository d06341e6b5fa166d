/*
 * Describes one reinforcing team at an alliance territory as a protobuf-net message: the player
 * info, a power total, a march status enum, and a repeated list of generals. The list is created
 * with the object and exposed only through a getter. On deserialization protobuf-net adds each
 * tag-4 entry to that existing list rather than replacing it. Unknown fields are kept in the
 * extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceTerritoryReinforceTeam")]
    public class AllianceTerritoryReinforceTeam : IExtensible
    {
        /// <summary>
        /// Nested player info that stays null when field 1 is absent.
        /// </summary>
        private RpPlayerInfo _rpPlayerInfo;
        private ulong _power;
        private AllianceTerritoryMarchStatus _st;
        /// <summary>
        /// Never null, because it is initialised here and marked readonly. Deserializing into an
        /// instance that already holds generals appends to them, so reuse a fresh object to avoid
        /// duplicates.
        /// </summary>
        private readonly List<General> _generalList = new List<General>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Creates the unknown-field store only when createIfMissing is true.
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="rpPlayerInfo", DataFormat=DataFormat.Default)]
        public RpPlayerInfo rpPlayerInfo
        {
            get
            {
                return this._rpPlayerInfo;
            }
            set
            {
                this._rpPlayerInfo = value;
            }
        }

        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="power", DataFormat=DataFormat.TwosComplement)]
        public ulong power
        {
            get
            {
                return this._power;
            }
            set
            {
                this._power = value;
            }
        }

        /// <summary>
        /// This enum has no DefaultValue attribute, unlike power and rpPlayerInfo.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="st", DataFormat=DataFormat.TwosComplement)]
        public AllianceTerritoryMarchStatus st
        {
            get
            {
                return this._st;
            }
            set
            {
                this._st = value;
            }
        }

        /// <summary>
        /// No setter, so callers change contents through the list itself; each General is written
        /// as its own field-4 entry, in list order.
        /// </summary>
        [ProtoMember(4, Name="generalList", DataFormat=DataFormat.Default)]
        public List<General> generalList
        {
            get
            {
                return this._generalList;
            }
        }
    }
}
