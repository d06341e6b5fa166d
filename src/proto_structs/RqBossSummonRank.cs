/*
 * Pairs a required rqData message with an optional rankId string as field 2. Unknown field numbers
 * are kept in extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqBossSummonRank")]
    public class RqBossSummonRank : IExtensible
    {
        private RqData _rqData;
        /// <summary>
        /// The empty string equals the DefaultValue, so it is skipped on the wire. A missing field
        /// 2 reads back as "", not null.
        /// </summary>
        private string _rankId = "";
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="rankId", DataFormat=DataFormat.Default)]
        public string rankId
        {
            get
            {
                return this._rankId;
            }
            set
            {
                this._rankId = value;
            }
        }
    }
}
