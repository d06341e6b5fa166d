/*
 * Pairs an alliance title enum with an unsigned count as a two-field protobuf-net message. A count
 * of 0 is not written.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="AllianceTitleCount")]
    public class AllianceTitleCount : IExtensible
    {
        /// <summary>
        /// The title enum has no DefaultValue attribute, while count declares 0 as its default.
        /// </summary>
        private AllianceTitle _title;
        private uint _count;
        private IExtension extensionObject;
        /// <summary>
        /// Creates the store for unknown fields only when asked.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="title", DataFormat=DataFormat.TwosComplement)]
        public AllianceTitle title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }

        /// <summary>
        /// Unsigned, so a count cannot go below 0 here; the declared default of 0 means a zero
        /// count adds no bytes.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="count", DataFormat=DataFormat.TwosComplement)]
        public uint count
        {
            get
            {
                return this._count;
            }
            set
            {
                this._count = value;
            }
        }
    }
}
