/*
 * Defines the protocol-buffer message shapes for fortress data: log lists, map positions,
 * per-fortress state, player rankings, and the Rp-prefixed envelopes that bundle them. Each
 * property is bound to a wire field number through protobuf-net attributes. The serializer builds
 * instances through the empty constructors, so field initializers decide what an absent optional
 * field reads back as. The Rp-prefixed classes keep an optional rpData at field 1 and carry lists
 * of the smaller messages, and FFortressPos is nested inside both FrontierFortress and
 * FrontierFortressSimple.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs {
	[ProtoContract(Name = @"RpFrontierFortressLogList")]
	[Serializable]
	public partial class RpFrontierFortressLogList : IExtensible {
		/// <summary>
		/// protobuf-net creates each instance through this constructor before reading fields, so
		/// the list below already exists when items arrive.
		/// </summary>
		public RpFrontierFortressLogList() {}
		
		/// <summary>
		/// Optional with a null default: a null rpData is left off the wire, and a message without
		/// field 1 decodes with rpData still null, so readers must check it.
		/// </summary>
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		/// <summary>
		/// Getter-only and readonly, so the serializer adds decoded items to this existing list
		/// instead of replacing it. The list is never null, an empty list writes nothing, and
		/// decoding into an already filled instance appends: two reads of a three-entry message
		/// leave six entries.
		/// </summary>
		private readonly List<FFortressLog> _list = new List<FFortressLog>();
		/// <summary>
		/// This is field number 3 even though it is declared before field 2, because wire numbering
		/// comes from the attributes, not member order. Changing a number stops old encodings from
		/// mapping onto this property.
		/// </summary>
		[ProtoMember(3, Name = @"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<FFortressLog> list {
			get { return _list; }
		}
		private bool _isFull;
		/// <summary>
		/// IsRequired makes protobuf-net write the flag even when it is false, so field 2 appears
		/// in every encoded message.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"isFull", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool isFull {
			get { return _isFull; }
			set { _isFull = value; }
		}
		private string _tileId;
		[ProtoMember(4, IsRequired = true, Name = @"tileId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string tileId {
			get { return _tileId; }
			set { _tileId = value; }
		}
		/// <summary>
		/// Holds fields read from the wire whose numbers this class does not map, so they are
		/// written back out unchanged. It stays null until something asks with createIfMissing set
		/// to true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"FFortressPos")]
	[Serializable]
	public partial class FFortressPos : IExtensible {
		public FFortressPos() {}
		
		private int _x;
		/// <summary>
		/// TwosComplement writes a plain varint: 5 takes one byte and 300 takes two, while a
		/// negative value such as -1 is sign-extended to ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int x {
			get { return _x; }
			set { _x = value; }
		}
		private int _y;
		[ProtoMember(2, IsRequired = true, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int y {
			get { return _y; }
			set { _y = value; }
		}
		private int _blockid;
		[ProtoMember(3, IsRequired = true, Name = @"blockid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int blockid {
			get { return _blockid; }
			set { _blockid = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"FrontierFortress")]
	[Serializable]
	public partial class FrontierFortress : IExtensible {
		public FrontierFortress() {}
		
		private CampType _takenBy;
		/// <summary>
		/// The enum goes on the wire as its underlying integer, so renumbering CampType members
		/// changes the meaning of already encoded messages.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"takenBy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public CampType takenBy {
			get { return _takenBy; }
			set { _takenBy = value; }
		}
		private ulong _ffTakenAt;
		/// <summary>
		/// Unsigned varint: values up to 127 take one byte, and the full 64-bit range needs at most
		/// ten.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"ffTakenAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong ffTakenAt {
			get { return _ffTakenAt; }
			set { _ffTakenAt = value; }
		}
		private FFortressPos _ffPos;
		/// <summary>
		/// Written as a length-delimited nested message under field 3; field numbers inside
		/// FFortressPos only need to be unique within that message.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"ffPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public FFortressPos ffPos {
			get { return _ffPos; }
			set { _ffPos = value; }
		}
		private ulong _roundTime;
		[ProtoMember(4, IsRequired = true, Name = @"roundTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong roundTime {
			get { return _roundTime; }
			set { _roundTime = value; }
		}
		private bool _roundBegin;
		/// <summary>
		/// Encoded as varint 0 or 1; because it is required, false is sent as well.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"roundBegin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool roundBegin {
			get { return _roundBegin; }
			set { _roundBegin = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"FrontierFortressPlayerRank")]
	[Serializable]
	public partial class FrontierFortressPlayerRank : IExtensible {
		public FrontierFortressPlayerRank() {}
		
		private string _playerName;
		[ProtoMember(1, IsRequired = true, Name = @"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string playerName {
			get { return _playerName; }
			set { _playerName = value; }
		}
		private ulong _score;
		[ProtoMember(2, IsRequired = true, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong score {
			get { return _score; }
			set { _score = value; }
		}
		/// <summary>
		/// Optional with an empty default, so an empty name is left off the wire, and the
		/// initializer makes a missing field read back as an empty string rather than null.
		/// Initializer and DefaultValue have to match, or an omitted empty value would decode as
		/// the initializer instead.
		/// </summary>
		private string _allianceName = string.Empty;
		[ProtoMember(3, IsRequired = false, Name = @"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string allianceName {
			get { return _allianceName; }
			set { _allianceName = value; }
		}
		private string _allianceTag = string.Empty;
		/// <summary>
		/// Follows the same omission rule as allianceName.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = @"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string allianceTag {
			get { return _allianceTag; }
			set { _allianceTag = value; }
		}
		private string _allianceFlag = string.Empty;
		[ProtoMember(5, IsRequired = false, Name = @"allianceFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue("")]
		public string allianceFlag {
			get { return _allianceFlag; }
			set { _allianceFlag = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"FrontierFortressSimple")]
	[Serializable]
	public partial class FrontierFortressSimple : IExtensible {
		public FrontierFortressSimple() {}
		
		private FFortressPos _ffPos;
		/// <summary>
		/// Holds the same kinds of fields as FrontierFortress but under other numbers. Here ffPos
		/// is 1 and takenBy is 2, where FrontierFortress uses 3 and 1, so bytes of one message do
		/// not decode correctly as the other.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"ffPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public FFortressPos ffPos {
			get { return _ffPos; }
			set { _ffPos = value; }
		}
		private CampType _takenBy;
		[ProtoMember(2, IsRequired = true, Name = @"takenBy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public CampType takenBy {
			get { return _takenBy; }
			set { _takenBy = value; }
		}
		private bool _roundBegin;
		[ProtoMember(3, IsRequired = true, Name = @"roundBegin", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool roundBegin {
			get { return _roundBegin; }
			set { _roundBegin = value; }
		}
		private ulong _roundTime;
		[ProtoMember(4, IsRequired = true, Name = @"roundTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong roundTime {
			get { return _roundTime; }
			set { _roundTime = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpFrontierFortressSimpleInfo")]
	[Serializable]
	public partial class RpFrontierFortressSimpleInfo : IExtensible {
		public RpFrontierFortressSimpleInfo() {}
		
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		/// <summary>
		/// Filled in place on decoding, like the other getter-only lists. Each
		/// FrontierFortressSimple is its own length-delimited field-3 entry, since lists of
		/// messages cannot be packed.
		/// </summary>
		private readonly List<FrontierFortressSimple> _simpleInfo = new List<FrontierFortressSimple>();
		[ProtoMember(3, Name = @"simpleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<FrontierFortressSimple> simpleInfo {
			get { return _simpleInfo; }
		}
		private string _ffEventId;
		[ProtoMember(2, IsRequired = true, Name = @"ffEventId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string ffEventId {
			get { return _ffEventId; }
			set { _ffEventId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpFrontierFortressScoreInfo")]
	[Serializable]
	public partial class RpFrontierFortressScoreInfo : IExtensible {
		public RpFrontierFortressScoreInfo() {}
		
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		private ulong _score;
		/// <summary>
		/// Unlike the required score in FrontierFortressPlayerRank, this one is optional with a
		/// default of 0. A zero score is omitted and a missing field decodes as 0, so a reader
		/// cannot tell the two cases apart.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[DefaultValue(default(ulong))]
		public ulong score {
			get { return _score; }
			set { _score = value; }
		}
		private readonly List<FrontierFortressPlayerRank> _frontierPlayerRank = new List<FrontierFortressPlayerRank>();
		[ProtoMember(3, Name = @"frontierPlayerRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<FrontierFortressPlayerRank> frontierPlayerRank {
			get { return _frontierPlayerRank; }
		}
		private readonly List<string> _claimedReward = new List<string>();
		/// <summary>
		/// Each string is sent as a separate field-4 entry in list order; duplicates are kept as
		/// given, and an empty list sends nothing.
		/// </summary>
		[ProtoMember(4, Name = @"claimedReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<string> claimedReward {
			get { return _claimedReward; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpFrontierFortressWarfareInfo")]
	[Serializable]
	public partial class RpFrontierFortressWarfareInfo : IExtensible {
		public RpFrontierFortressWarfareInfo() {}
		
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		private readonly List<FrontierFortress> _frontierFortress = new List<FrontierFortress>();
		/// <summary>
		/// Each FrontierFortress is written whole, including its nested position, as one field-2
		/// entry.
		/// </summary>
		[ProtoMember(2, Name = @"frontierFortress", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<FrontierFortress> frontierFortress {
			get { return _frontierFortress; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
