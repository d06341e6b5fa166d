/*
 * Defines protocol-buffer messages for named fragments with counts and for named illustrations. It
 * also defines envelopes that return lists of those, a list of General, a single General, or a
 * current buy count. Each envelope puts an optional rpData at field 1 and its payload at field 2.
 * protobuf-net builds instances through the empty constructors, so the getter-only lists start
 * empty and receive decoded items.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs {
	[ProtoContract(Name = @"GeneralFragment")]
	[Serializable]
	public partial class GeneralFragment : IExtensible {
		public GeneralFragment() {}
		
		private string _name;
		[ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name {
			get { return _name; }
			set { _name = value; }
		}
		private int _quantity;
		/// <summary>
		/// Signed int as a plain varint: 12 takes one byte, while a negative quantity such as -3
		/// takes ten, because the sign bits are extended to 64.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int quantity {
			get { return _quantity; }
			set { _quantity = value; }
		}
		private IExtension extensionObject;
		/// <summary>
		/// Unknown fields are kept here, so re-encoding a decoded fragment does not drop them.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpGeneralFragmentList")]
	[Serializable]
	public partial class RpGeneralFragmentList : IExtensible {
		public RpGeneralFragmentList() {}
		
		/// <summary>
		/// Optional and null by default; a null value is omitted, so a decoded envelope may have no
		/// rpData.
		/// </summary>
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		/// <summary>
		/// Getter-only, so decoding adds into this instance's list; reading into an object that
		/// already holds items appends rather than replaces.
		/// </summary>
		private readonly List<GeneralFragment> _list = new List<GeneralFragment>();
		[ProtoMember(2, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GeneralFragment> list {
			get { return _list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"GeneralIllustration")]
	[Serializable]
	public partial class GeneralIllustration : IExtensible {
		public GeneralIllustration() {}
		
		private string _name;
		/// <summary>
		/// This is the message's only mapped field; any other field numbers on the wire go to the
		/// extension object.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name {
			get { return _name; }
			set { _name = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpGeneralIllustrationList")]
	[Serializable]
	public partial class RpGeneralIllustrationList : IExtensible {
		public RpGeneralIllustrationList() {}
		
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		private readonly List<GeneralIllustration> _list = new List<GeneralIllustration>();
		[ProtoMember(2, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GeneralIllustration> list {
			get { return _list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpGeneralList")]
	[Serializable]
	public partial class RpGeneralList : IExtensible {
		public RpGeneralList() {}
		
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		private readonly List<General> _generalList = new List<General>();
		/// <summary>
		/// Each General is written as its own length-delimited field-2 entry. An empty list
		/// produces no field 2 at all, which reads back as an empty list, not null.
		/// </summary>
		[ProtoMember(2, Name = @"generalList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<General> generalList {
			get { return _generalList; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpGeneralInfo")]
	[Serializable]
	public partial class RpGeneralInfo : IExtensible {
		public RpGeneralInfo() {}
		
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		private General _info;
		/// <summary>
		/// A required nested General at field 2: a single object here, where RpGeneralList carries
		/// many under the same field number.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public General info {
			get { return _info; }
			set { _info = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpGeneralSkillPointBuyTimes")]
	[Serializable]
	public partial class RpGeneralSkillPointBuyTimes : IExtensible {
		public RpGeneralSkillPointBuyTimes() {}
		
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		private uint _currentBuyTimes;
		/// <summary>
		/// Unsigned varint, so counts from 0 to 127 take one byte; because it is required, a count
		/// of 0 is still written.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"currentBuyTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint currentBuyTimes {
			get { return _currentBuyTimes; }
			set { _currentBuyTimes = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
