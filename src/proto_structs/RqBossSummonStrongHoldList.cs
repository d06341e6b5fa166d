/*
 * Pairs a required rqData message with an optional allianceId string as field 2. Field numbers not
 * declared here are kept in extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqBossSummonStrongHoldList")]
    public class RqBossSummonStrongHoldList : IExtensible
    {
        private RqData _rqData;
        /// <summary>
        /// Initialized to "" to match its DefaultValue, so an unset id is not sent. A payload
        /// lacking field 2 leaves it "" rather than null.
        /// </summary>
        private string _allianceId = "";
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
    }
}
