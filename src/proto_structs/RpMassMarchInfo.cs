/*
 * Holds an RpData and one MarchInfo, which protobuf-net reads and writes under the contract name
 * RpMassMarchInfo. Both members are optional sub-messages at tags 1 and 2. A null member is left
 * off the wire, so a decoded reply without one leaves that property null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpMassMarchInfo")]
    public class RpMassMarchInfo : IExtensible
    {
        private RpData _rpData;
        private MarchInfo _massMarchInfo;
        private IExtension extensionObject;
        /// <summary>
        /// protobuf-net keeps fields it has no tag for in this store, so a message from a peer with
        /// more fields can be written back without losing them. The store is created only when
        /// createIfMissing is true.
        /// </summary>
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

        [DefaultValue((string) null), ProtoMember(2, IsRequired=false, Name="massMarchInfo", DataFormat=DataFormat.Default)]
        public MarchInfo massMarchInfo
        {
            get
            {
                return this._massMarchInfo;
            }
            set
            {
                this._massMarchInfo = value;
            }
        }
    }
}
