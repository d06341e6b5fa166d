/*
 * Protobuf-net message with an RpData block and two strings, name and allianceTag, as fields 1 to
 * 3. Both strings start as "", so an absent field reads back empty and an empty value is not
 * written.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpArenaChampionInfo")]
    public class RpArenaChampionInfo : IExtensible
    {
        private RpData _rpData;
        private string _name = "";
        private string _allianceTag = "";
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// DefaultValue null means a null rpData is simply not written. After reading a message
        /// without field 1, the property stays null, so callers must check it.
        /// </summary>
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [DefaultValue(""), ProtoMember(3, IsRequired=false, Name="allianceTag", DataFormat=DataFormat.Default)]
        public string allianceTag
        {
            get
            {
                return this._allianceTag;
            }
            set
            {
                this._allianceTag = value;
            }
        }
    }
}
