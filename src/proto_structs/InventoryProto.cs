/*
 * Defines an item message made of a name and a signed quantity, and an envelope that wraps an
 * optional rpData with a list of such items. The item list is getter-only, so protobuf-net fills
 * it in place and it is never null.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs {
	[ProtoContract(Name = @"PlayerItem")]
	[Serializable]
	public partial class PlayerItem : IExtensible {
		public PlayerItem() {}
		
		private string _name;
		[ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name {
			get { return _name; }
			set { _name = value; }
		}
		private int _quantity;
		/// <summary>
		/// Plain varint: a negative quantity such as -1 takes ten bytes, and non-negative values
		/// under 128 take one.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int quantity {
			get { return _quantity; }
			set { _quantity = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpPlayerItemList")]
	[Serializable]
	public partial class RpPlayerItemList : IExtensible {
		public RpPlayerItemList() {}
		
		private RpData _rpData;
		/// <summary>
		/// Optional at field 1; a null value is left out of the encoded bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		private readonly List<PlayerItem> _itemList = new List<PlayerItem>();
		/// <summary>
		/// Items are written in list order, each as its own field-2 entry.
		/// </summary>
		[ProtoMember(2, Name = @"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<PlayerItem> itemList {
			get { return _itemList; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
