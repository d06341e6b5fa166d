/*
 * Pairs an optional rpData message with a hijackTimes count, as protobuf-net fields 1 and 2. Both
 * are optional, and unknown field numbers are kept in extensionObject.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpTreasureHijackInfo")]
    public class RpTreasureHijackInfo : IExtensible
    {
        private RpData _rpData;
        private uint _hijackTimes;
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
        /// Unsigned varint with a default of 0, which is not written. A count of 127 fits in one
        /// byte after the tag, and 300 needs two bytes, 0xAC 0x02.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="hijackTimes", DataFormat=DataFormat.TwosComplement)]
        public uint hijackTimes
        {
            get
            {
                return this._hijackTimes;
            }
            set
            {
                this._hijackTimes = value;
            }
        }
    }
}
