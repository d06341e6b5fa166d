/*
 * Carries a required rqData message and three optional values as fields 2 to 4: the bossSummonId
 * string, a pos number and a toPlayerId string. Both strings start as "" to match their
 * DefaultValue, so empty ones are not sent and read back as "". Field numbers not declared here
 * are kept in extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqBossSummonDistributeItems")]
    public class RqBossSummonDistributeItems : IExtensible
    {
        private RqData _rqData;
        private string _bossSummonId = "";
        private uint _pos;
        private string _toPlayerId = "";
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="bossSummonId", DataFormat=DataFormat.Default)]
        public string bossSummonId
        {
            get
            {
                return this._bossSummonId;
            }
            set
            {
                this._bossSummonId = value;
            }
        }

        /// <summary>
        /// Because 0 is the default, a pos of 0 is never written. On the wire it cannot be told
        /// apart from an unset pos, and a reader sees 0 in both cases.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement)]
        public uint pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }

        /// <summary>
        /// Starts as "" and is written only when non-empty, as a length-prefixed UTF-8 string under
        /// field 4.
        /// </summary>
        [DefaultValue(""), ProtoMember(4, IsRequired=false, Name="toPlayerId", DataFormat=DataFormat.Default)]
        public string toPlayerId
        {
            get
            {
                return this._toPlayerId;
            }
            set
            {
                this._toPlayerId = value;
            }
        }
    }
}
