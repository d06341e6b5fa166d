/*
 * Protobuf-net message carrying an RpData block and two signed counters, remainFightTimes and
 * todayBuyTimes, as fields 1 to 3.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpArenaSimpleInfo")]
    public class RpArenaSimpleInfo : IExtensible
    {
        private RpData _rpData;
        private int _remainFightTimes;
        private int _todayBuyTimes;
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
        /// Zero matches the DefaultValue and is not written. A reader therefore sees 0 both when
        /// the sender sent 0 and when it left the field out.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="remainFightTimes", DataFormat=DataFormat.TwosComplement)]
        public int remainFightTimes
        {
            get
            {
                return this._remainFightTimes;
            }
            set
            {
                this._remainFightTimes = value;
            }
        }

        /// <summary>
        /// A negative todayBuyTimes still encodes, but as a ten-byte varint, because TwosComplement
        /// does not zigzag.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="todayBuyTimes", DataFormat=DataFormat.TwosComplement)]
        public int todayBuyTimes
        {
            get
            {
                return this._todayBuyTimes;
            }
            set
            {
                this._todayBuyTimes = value;
            }
        }
    }
}
