/*
 * Request message holding the common header and a pair of unsigned coordinates. protobuf-net
 * matches members by tag number, so the header still occupies tag 1. The coordinates use tags 2
 * and 3, and unknown fields go to the extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    /// <summary>
    /// Asks for one treasure tile; its header is named rpData.
    /// </summary>
    [Serializable, ProtoContract(Name="RqTreasureInfo")]
    public class RqTreasureInfo : IExtensible
    {
        private RqData _rpData;
        private uint _x;
        private uint _y;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// Binary protobuf identifies fields by tag, so the different name does not change the
        /// encoded bytes. Callers differ only in which property they set.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="rpData", DataFormat=DataFormat.Default)]
        public RqData rpData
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
        /// x = 0 and y = 0 are defaults and are not written, so a request for cell (0, 5) carries
        /// only tag 3 after the header.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="x", DataFormat=DataFormat.TwosComplement)]
        public uint x
        {
            get
            {
                return this._x;
            }
            set
            {
                this._x = value;
            }
        }

        [DefaultValue(0L), ProtoMember(3, IsRequired=false, Name="y", DataFormat=DataFormat.TwosComplement)]
        public uint y
        {
            get
            {
                return this._y;
            }
            set
            {
                this._y = value;
            }
        }
    }
}
