/*
 * Carries an RpData at tag 1 and a repeated list of PlayerShortermActivityInfo entries at tag 2.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpPlayerShortermActivityInfoList")]
    public class RpPlayerShortermActivityInfoList : IExtensible
    {
        private RpData _rpData;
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
        /// This field is declared after the rpData property but is still tag 2, because
        /// protobuf-net orders by tag number, not by position in the class. The list is never
        /// replaced, so decoded items land in this instance.
        /// </summary>
        private readonly List<PlayerShortermActivityInfo> _list = new List<PlayerShortermActivityInfo>();
        [ProtoMember(2, Name="list", DataFormat=DataFormat.Default)]
        public List<PlayerShortermActivityInfo> list
        {
            get
            {
                return this._list;
            }
        }
    }
}
