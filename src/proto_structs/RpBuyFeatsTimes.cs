/*
 * Pairs an optional RpData message with a required signed buyTimes count in a two-field
 * protobuf-net message.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="RpBuyFeatsTimes")]
    public class RpBuyFeatsTimes : IExtensible
    {
        private RpData _rpData;
        /// <summary>
        /// buyTimes is required, so it is written even at zero. It is a non-zigzag varint, so a
        /// negative count would take ten bytes.
        /// </summary>
        private int _buyTimes;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        /// <summary>
        /// rpData defaults to null, so it is left out of the output when it is unset.
        /// </summary>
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

        [ProtoMember(2, IsRequired=true, Name="buyTimes", DataFormat=DataFormat.TwosComplement)]
        public int buyTimes
        {
            get
            {
                return this._buyTimes;
            }
            set
            {
                this._buyTimes = value;
            }
        }
    }
}
