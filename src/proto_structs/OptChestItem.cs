/*
 * One entry of an OptChest item list as a protobuf-net message: an ItemType, a display name, a
 * count and a weight under tags 1 to 4. The class only carries these values; nothing here selects
 * entries by weight or checks that num is positive.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="OptChestItem")]
    public class OptChestItem : IExtensible
    {
        /// <summary>
        /// ItemType here is a different enum from the PlayerItemType that OptChest uses for its own
        /// itemType.
        /// </summary>
        private ItemType _itemType;
        private string _name = "";
        private int _num;
        private int _weight;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [ProtoMember(1, IsRequired=false, Name="itemType", DataFormat=DataFormat.TwosComplement)]
        public ItemType itemType
        {
            get
            {
                return this._itemType;
            }
            set
            {
                this._itemType = value;
            }
        }

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="num", DataFormat=DataFormat.TwosComplement)]
        public int num
        {
            get
            {
                return this._num;
            }
            set
            {
                this._num = value;
            }
        }

        /// <summary>
        /// num and weight are signed ints stored as given, so zero or negative values pass through
        /// unchanged; a negative one costs ten bytes as a sign-extended varint.
        /// </summary>
        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="weight", DataFormat=DataFormat.TwosComplement)]
        public int weight
        {
            get
            {
                return this._weight;
            }
            set
            {
                this._weight = value;
            }
        }
    }
}
