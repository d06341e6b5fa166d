/*
 * Groups four unit entries (Infantry, Pikeman, Cavalry, Archer) under field numbers 1 to 4 as a
 * protobuf-net message, and serves as the garrison of AllianceTerritoryStrongHold. Each entry is a
 * nested Unit message that stays null when its field is absent from the stream. Readers must
 * therefore null-check each one. Unknown fields are preserved through the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceStrongHoldUnits")]
    public class AllianceStrongHoldUnits : IExtensible
    {
        /// <summary>
        /// The four backing fields start as null, and nothing here creates a Unit, so a freshly
        /// built instance has no units until a caller assigns them.
        /// </summary>
        private Unit _Infantry;
        private Unit _Pikeman;
        private Unit _Cavalry;
        private Unit _Archer;
        private IExtension extensionObject;
        /// <summary>
        /// Lets protobuf-net store unrecognised fields, and creates the store only when asked.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// A null reference is skipped on write, so sending only Cavalry, for example, produces
        /// just field 3 in the bytes.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="Infantry", DataFormat=DataFormat.Default)]
        public Unit Infantry
        {
            get
            {
                return this._Infantry;
            }
            set
            {
                this._Infantry = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(2, IsRequired=false, Name="Pikeman", DataFormat=DataFormat.Default)]
        public Unit Pikeman
        {
            get
            {
                return this._Pikeman;
            }
            set
            {
                this._Pikeman = value;
            }
        }

        [DefaultValue((string) null), ProtoMember(3, IsRequired=false, Name="Cavalry", DataFormat=DataFormat.Default)]
        public Unit Cavalry
        {
            get
            {
                return this._Cavalry;
            }
            set
            {
                this._Cavalry = value;
            }
        }

        /// <summary>
        /// Archer holds tag 4; a new unit kind would need a new, unused tag number so that older
        /// readers ignore it rather than misreading it.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(4, IsRequired=false, Name="Archer", DataFormat=DataFormat.Default)]
        public Unit Archer
        {
            get
            {
                return this._Archer;
            }
            set
            {
                this._Archer = value;
            }
        }
    }
}
