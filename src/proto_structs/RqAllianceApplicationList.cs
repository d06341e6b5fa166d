/*
 * Pairs a required rqData message with an optional page number, as fields 1 and 2. protobuf-net
 * handles both through their ProtoMember attributes.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RqAllianceApplicationList")]
    public class RqAllianceApplicationList : IExtensible
    {
        private RqData _rqData;
        private uint _page;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Declared required, while page is optional. It starts null, so it must be set before the
        /// message is serialized.
        /// </summary>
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
        /// Unsigned varint with a declared default of 0. Page 0 is not written, and an absent page
        /// reads back as 0.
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
    }
}
