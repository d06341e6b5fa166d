/*
 * Describes one purchasable entry as a protobuf-net message with a string key and three unsigned
 * counters. All four are marked required, so each is written even when it is zero.
 */
using ProtoBuf;
using System;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="BlackMarketItem")]
    public class BlackMarketItem : IExtensible
    {
        /// <summary>
        /// The key is tag 1 and required. Tag numbers, not these names, identify fields on the
        /// wire, so renumbering breaks reading of data already serialized.
        /// </summary>
        private string _key;
        private uint _currentBuyQuantity;
        /// <summary>
        /// price and priceType are unsigned, so they take no negative values, and they are encoded
        /// as varints under TwosComplement. Because IsRequired forces them out, a value of zero
        /// still costs one byte plus the tag.
        /// </summary>
        private uint _price;
        private uint _priceType;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=true, Name="key", DataFormat=DataFormat.Default)]
        public string key
        {
            get
            {
                return this._key;
            }
            set
            {
                this._key = value;
            }
        }

        [ProtoMember(2, IsRequired=true, Name="currentBuyQuantity", DataFormat=DataFormat.TwosComplement)]
        public uint currentBuyQuantity
        {
            get
            {
                return this._currentBuyQuantity;
            }
            set
            {
                this._currentBuyQuantity = value;
            }
        }

        [ProtoMember(3, IsRequired=true, Name="price", DataFormat=DataFormat.TwosComplement)]
        public uint price
        {
            get
            {
                return this._price;
            }
            set
            {
                this._price = value;
            }
        }

        [ProtoMember(4, IsRequired=true, Name="priceType", DataFormat=DataFormat.TwosComplement)]
        public uint priceType
        {
            get
            {
                return this._priceType;
            }
            set
            {
                this._priceType = value;
            }
        }
    }
}
