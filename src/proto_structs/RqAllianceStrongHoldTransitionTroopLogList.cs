/*
 * Pairs a required rqData message with an optional terrId string as field 2. Unknown field numbers
 * are kept in extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqAllianceStrongHoldTransitionTroopLogList")]
    public class RqAllianceStrongHoldTransitionTroopLogList : IExtensible
    {
        private RqData _rqData;
        /// <summary>
        /// The empty string matches the DefaultValue, so an unset terrId is not written. Any
        /// non-empty value goes out as a length-prefixed UTF-8 string.
        /// </summary>
        private string _terrId = "";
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="terrId", DataFormat=DataFormat.Default)]
        public string terrId
        {
            get
            {
                return this._terrId;
            }
            set
            {
                this._terrId = value;
            }
        }
    }
}
