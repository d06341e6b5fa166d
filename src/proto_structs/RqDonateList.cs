/*
 * Request that names a DonateListType after the common header. protobuf-net maps the two
 * properties by tags 1 and 2 and keeps unknown fields in the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqDonateList")]
    public class RqDonateList : IExtensible
    {
        private RqData _rqData;
        private DonateListType _type;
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

        /// <summary>
        /// No DefaultValue is declared for this member, and its value is written with the
        /// TwosComplement format as a varint of its numeric value.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement)]
        public DonateListType type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
    }
}
