/*
 * Defines messages for growth-fund quests: a quest pairs an id with a status enum, and the
 * envelope carries an optional rpData, an activation flag and the quest list. protobuf-net maps
 * each property to its field number and fills the getter-only quest list in place.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace proto_structs {
	[ProtoContract(Name = @"GrowthFundQuest")]
	[Serializable]
	public partial class GrowthFundQuest : IExtensible {
		public GrowthFundQuest() {}
		
		private uint _questId;
		[ProtoMember(1, IsRequired = true, Name = @"questId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint questId {
			get { return _questId; }
			set { _questId = value; }
		}
		private GrowthFundQuestStatus _status;
		/// <summary>
		/// The enum goes on the wire as its integer varint, so its numeric values must stay fixed
		/// for stored or in-flight messages to decode the same way.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public GrowthFundQuestStatus status {
			get { return _status; }
			set { _status = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[ProtoContract(Name = @"RpGrowthFundQuest")]
	[Serializable]
	public partial class RpGrowthFundQuest : IExtensible {
		public RpGrowthFundQuest() {}
		
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		private bool _isActivate;
		/// <summary>
		/// Required, so false is written too.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"isActivate", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool isActivate {
			get { return _isActivate; }
			set { _isActivate = value; }
		}
		private readonly List<GrowthFundQuest> _quests = new List<GrowthFundQuest>();
		/// <summary>
		/// Starts empty and receives each decoded quest in wire order; deserializing into a filled
		/// instance appends.
		/// </summary>
		[ProtoMember(3, Name = @"quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<GrowthFundQuest> quests {
			get { return _quests; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
