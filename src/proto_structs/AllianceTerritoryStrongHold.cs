/*
 * Holds a stronghold's summary as a protobuf-net message: an unsigned count under tag 1 and a
 * nested AllianceStrongHoldUnits garrison under tag 2. AllianceTerritory embeds it as its optional
 * stronghold field. A 0 count and a null garrison are both left out of the output.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceTerritoryStrongHold")]
    public class AllianceTerritoryStrongHold : IExtensible
    {
        /// <summary>
        /// A 0 value is not written, so a reader sees 0 both for an explicit zero and for a missing
        /// field.
        /// </summary>
        private uint _all;
        private AllianceStrongHoldUnits _garrison;
        private IExtension extensionObject;
        /// <summary>
        /// Gives protobuf-net a place to keep unrecognised fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="all", DataFormat=DataFormat.TwosComplement)]
        public uint all
        {
            get
            {
                return this._all;
            }
            set
            {
                this._all = value;
            }
        }

        /// <summary>
        /// Nested unit breakdown, which may be null even when all is non-zero, since nothing here
        /// links the two.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(2, IsRequired=false, Name="garrison", DataFormat=DataFormat.Default)]
        public AllianceStrongHoldUnits garrison
        {
            get
            {
                return this._garrison;
            }
            set
            {
                this._garrison = value;
            }
        }
    }
}
