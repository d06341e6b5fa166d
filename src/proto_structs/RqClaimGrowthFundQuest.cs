/*
 * Defines a protobuf-net message that pairs the common RqData block (tag 1) with an unsigned
 * questId (tag 2). Both are marked required, so the serializer writes them even when they hold
 * default values.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqClaimGrowthFundQuest")]
	public class RqClaimGrowthFundQuest : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private uint _questId;
		
		/// <summary>
		/// TwosComplement sends the uint as a plain varint, so a questId of 300 takes two bytes
		/// after the tag byte.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"questId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint questId
		{
			get { return _questId; }
			set { _questId = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
