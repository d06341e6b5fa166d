/*
 * Protobuf-net message pairing an optional RpData (tag 1) and an unsigned page value (tag 2) with
 * a repeated AllianceApplication list (tag 3).
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpAllianceApplicationList")]
    public class RpAllianceApplicationList : IExtensible
    {
        private RpData _rpData;
        private uint _page;
        /// <summary>
        /// The list is created with the object and never replaced. Protobuf-net adds each tag-3
        /// entry to it, so the list is empty rather than null when none arrive.
        /// </summary>
        private readonly List<AllianceApplication> _applicationList = new List<AllianceApplication>();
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
        /// A page of 0 equals the default, so it is not written, and an absent tag reads back as 0.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="page", DataFormat=DataFormat.TwosComplement)]
        public uint page
        {
            get
            {
                return this._page;
            }
            set
            {
                this._page = value;
            }
        }

        [ProtoMember(3, Name="applicationList", DataFormat=DataFormat.Default)]
        public List<AllianceApplication> applicationList
        {
            get
            {
                return this._applicationList;
            }
        }
    }
}
