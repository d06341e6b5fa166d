/*
 * Request message with the common header in tag 1, an id string in tag 2 and an unsigned pos in
 * tag 3. protobuf-net maps each property by its tag, and the extension object holds any fields
 * this class does not declare.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqClaimSumRecharge")]
    public class RqClaimSumRecharge : IExtensible
    {
        private RqData _rqData;
        private string _id = "";
        private uint _pos;
        private IExtension extensionObject;
        /// <summary>
        /// The extension store is created lazily: it is only allocated when createIfMissing is
        /// true, so a message with no unknown fields carries none.
        /// </summary>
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="id", DataFormat=DataFormat.Default)]
        public string id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// Written as a varint under tag 3; a pos of 0 matches the default and is omitted, so a
        /// reader sees 0 whether it was sent or not.
        /// </summary>
        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement)]
        public uint pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }
    }
}
