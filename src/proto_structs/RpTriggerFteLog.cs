/*
 * Serializes an optional rpData message as field 1 and the steps strings as repeated field 2.
 * Unknown field numbers are kept in extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// The trigger tutorials the player has finished, by name.
    /// </summary>
    [Serializable, ProtoContract(Name="RpTriggerFteLog")]
    public class RpTriggerFteLog : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// Readonly and never null. Each string is written as one field-2 record, so order and
        /// duplicates survive a round trip, and reading adds to whatever the list already holds.
        /// </summary>
        private readonly List<string> _steps = new List<string>();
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

        [ProtoMember(2, Name="steps", DataFormat=DataFormat.Default)]
        public List<string> steps
        {
            get
            {
                return this._steps;
            }
        }
    }
}
