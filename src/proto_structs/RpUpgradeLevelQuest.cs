/*
 * Pairs an optional rpData message with a repeated quests list of UpgradeLevelQuest messages as
 * field 2. Unknown field numbers go to extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpUpgradeLevelQuest")]
    public class RpUpgradeLevelQuest : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// Never null, and filled through the getter with Add. Each quest is one field-2 record in
        /// list order, and deserializing appends to any quests already present.
        /// </summary>
        private readonly List<UpgradeLevelQuest> _quests = new List<UpgradeLevelQuest>();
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

        [ProtoMember(2, Name="quests", DataFormat=DataFormat.Default)]
        public List<UpgradeLevelQuest> quests
        {
            get
            {
                return this._quests;
            }
        }
    }
}
