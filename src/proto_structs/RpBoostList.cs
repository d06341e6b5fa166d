/*
 * Pairs an optional RpData message with a repeated list of Boost entries, each an id and endAt
 * pair, for protobuf-net.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpBoostList")]
    public class RpBoostList : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// The list is built at construction and cannot be replaced, so it is never null. Reading
        /// adds tag 2 Boost entries to it in order, and nothing is written for it when it is empty.
        /// </summary>
        private readonly List<Boost> _list = new List<Boost>();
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

        [ProtoMember(2, Name="list", DataFormat=DataFormat.Default)]
        public List<Boost> list
        {
            get
            {
                return this._list;
            }
        }
    }
}
