/*
 * Holds an RpData and an unsigned count, times, at tag 2. The count is omitted from the wire when
 * it is 0, so a reader cannot tell an explicit 0 from a missing field.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpOfflineRewardBuyTimes")]
    public class RpOfflineRewardBuyTimes : IExtensible
    {
        private RpData _rpData;
        private uint _times;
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
        /// The count is varint-coded. Values up to 127 fit in one byte; 128 needs two.
        /// </summary>
        [DefaultValue(0L), ProtoMember(2, IsRequired=false, Name="times", DataFormat=DataFormat.TwosComplement)]
        public uint times
        {
            get
            {
                return this._times;
            }
            set
            {
                this._times = value;
            }
        }
    }
}
