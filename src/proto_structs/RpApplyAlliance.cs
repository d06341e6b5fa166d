/*
 * Protobuf-net message describing an alliance application: an RpData block, the allianceId string,
 * an unsigned appliedTime and the isDirectlyJoin flag, numbered 1 to 4 on the wire. Members equal
 * to their DefaultValue are left out when written, and a missing field reads back as the field
 * initializer, so the attribute and the initializer must stay in step.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpApplyAlliance")]
    public class RpApplyAlliance : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// Starts as an empty string to match DefaultValue(""), so an omitted allianceId decodes to
        /// "" rather than null.
        /// </summary>
        private string _allianceId = "";
        private ulong _appliedTime;
        private bool _isDirectlyJoin;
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="allianceId", DataFormat=DataFormat.Default)]
        public string allianceId
        {
            get
            {
                return this._allianceId;
            }
            set
            {
                this._allianceId = value;
            }
        }

        /// <summary>
        /// TwosComplement writes the value as a plain varint, and a zero appliedTime is omitted
        /// because it equals the DefaultValue.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="appliedTime", DataFormat=DataFormat.TwosComplement)]
        public ulong appliedTime
        {
            get
            {
                return this._appliedTime;
            }
            set
            {
                this._appliedTime = value;
            }
        }

        [DefaultValue(false), ProtoMember(4, IsRequired=false, Name="isDirectlyJoin", DataFormat=DataFormat.TwosComplement)]
        public bool isDirectlyJoin
        {
            get
            {
                return this._isDirectlyJoin;
            }
            set
            {
                this._isDirectlyJoin = value;
            }
        }
    }
}
