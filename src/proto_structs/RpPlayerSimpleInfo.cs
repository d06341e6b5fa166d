/*
 * Wraps an RpData and a single RpPlayerInfo, both optional sub-messages at tags 1 and 2.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpPlayerSimpleInfo")]
    public class RpPlayerSimpleInfo : IExtensible
    {
        private RpData _rpData;
        private RpPlayerInfo _info;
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

        /// <summary>
        /// null is the default and is omitted from the wire. After decoding a reply without tag 2
        /// this property is null, so callers must check it before reading player fields.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(2, IsRequired=false, Name="info", DataFormat=DataFormat.Default)]
        public RpPlayerInfo info
        {
            get
            {
                return this._info;
            }
            set
            {
                this._info = value;
            }
        }
    }
}
