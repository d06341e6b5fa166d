/*
 * Describes a chest and the items it can yield as a protobuf-net message: name, icon, quality,
 * sort key and item type under tags 1 to 5, and a repeated list of OptChestItem entries under tag
 * 6. Each OptChestItem is written as its own length-delimited sub-message, so one chest payload
 * carries its whole item table.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace proto_structs
{
    [Serializable, ProtoContract(Name="OptChest")]
    public class OptChest : IExtensible
    {
        private string _name = "";
        private string _icon = "";
        private int _quality;
        private int _itemSort;
        private PlayerItemType _itemType;
        /// <summary>
        /// The list is created once and never replaced, so itemList is never null; deserialization
        /// adds entries to this same list, and merging into an existing instance appends to the
        /// entries already there.
        /// </summary>
        private readonly List<OptChestItem> _itemList = new List<OptChestItem>();
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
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

        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="icon", DataFormat=DataFormat.Default)]
        public string icon
        {
            get
            {
                return this._icon;
            }
            set
            {
                this._icon = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="quality", DataFormat=DataFormat.TwosComplement)]
        public int quality
        {
            get
            {
                return this._quality;
            }
            set
            {
                this._quality = value;
            }
        }

        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="itemSort", DataFormat=DataFormat.TwosComplement)]
        public int itemSort
        {
            get
            {
                return this._itemSort;
            }
            set
            {
                this._itemSort = value;
            }
        }

        /// <summary>
        /// itemType has no DefaultValue, unlike the int fields beside it, and is sent as the
        /// PlayerItemType's integer value.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="itemType", DataFormat=DataFormat.TwosComplement)]
        public PlayerItemType itemType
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

        [ProtoMember(6, Name="itemList", DataFormat=DataFormat.Default)]
        public List<OptChestItem> itemList
        {
            get
            {
                return this._itemList;
            }
        }
    }
}
