/*
 * Carries a required rqData message, an optional allianceId string and a Locale value, as fields 1
 * to 3. Unknown field numbers are kept in extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqAllianceLanuage")]
    public class RqAllianceLanuage : IExtensible
    {
        private RqData _rqData;
        /// <summary>
        /// Initialized to "" to match its DefaultValue, so an empty id is not sent. After reading a
        /// payload that lacks field 2, it is "" rather than null.
        /// </summary>
        private string _allianceId = "";
        private Locale _lang;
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

        /// <summary>
        /// The Locale value goes out as its integer value in a varint. No DefaultValue is declared
        /// for it.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="lang", DataFormat=DataFormat.TwosComplement)]
        public Locale lang
        {
            get
            {
                return this._lang;
            }
            set
            {
                this._lang = value;
            }
        }
    }
}
