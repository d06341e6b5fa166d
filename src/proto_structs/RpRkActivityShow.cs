/*
 * Carries an RpData at tag 1 and, at tag 2, a repeated list of RkActivityInfo entries exposed
 * through the property info.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpRkActivityShow")]
    public class RpRkActivityShow : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The list is never reassigned, so info is empty rather than null when tag 2 is absent.
        /// </summary>
        private readonly List<RkActivityInfo> _info = new List<RkActivityInfo>();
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

        [ProtoMember(2, Name="info", DataFormat=DataFormat.Default)]
        public List<RkActivityInfo> info
        {
            get
            {
                return this._info;
            }
        }
    }
}
