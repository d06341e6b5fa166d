/*
 * Request naming one general by id and listing GeneralSkillInfo entries to apply. The entries go
 * in a repeated tag 3 after the common header, one record per entry. The list starts empty and is
 * exposed without a setter.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqUpgradeGeneralSkill")]
    public class RqUpgradeGeneralSkill : IExtensible
    {
        private RqData _rqData;
        private string _generalId = "";
        /// <summary>
        /// Fill through the getter; an empty list writes nothing for tag 3. Reading into an
        /// existing object appends to the entries it already holds.
        /// </summary>
        private readonly List<GeneralSkillInfo> _incrSkills = new List<GeneralSkillInfo>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="rqData", DataFormat=DataFormat.Default)]
        public RqData rqData
        {
            get
            {
                return this._rqData;
            }
            set
            {
                this._rqData = value;
            }
        }

        /// <summary>
        /// An empty generalId equals the default and is not written.
        /// </summary>
        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="generalId", DataFormat=DataFormat.Default)]
        public string generalId
        {
            get
            {
                return this._generalId;
            }
            set
            {
                this._generalId = value;
            }
        }

        [ProtoMember(3, Name="incrSkills", DataFormat=DataFormat.Default)]
        public List<GeneralSkillInfo> incrSkills
        {
            get
            {
                return this._incrSkills;
            }
        }
    }
}
