/*
 * Defines a protobuf-net message that pairs the common RqData block with a required
 * DailyKingdomQuestRefreshType at tag 2.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqRefreshDailyKingdomQuest")]
	public class RqRefreshDailyKingdomQuest : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private DailyKingdomQuestRefreshType _type;
		
		/// <summary>
		/// Because the field is required, type is written even when it holds the enum's zero value,
		/// so the peer always receives an explicit value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public DailyKingdomQuestRefreshType type
		{
			get { return _type; }
			set { _type = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
