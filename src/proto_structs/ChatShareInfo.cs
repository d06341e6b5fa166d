/*
 * Defines a protobuf-net message for a shared chat item: a required share id, an optional
 * description and optional Equipment and Reward sub-messages under field tags 1 to 4. Fields the
 * contract does not map are kept in an extension object.
 */
using System;
using System.Collections .Generic ;
using System.ComponentModel;
using ProtoBuf;

namespace proto_structs
{
	[global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"ChatShareInfo")]
	public class ChatShareInfo : global::ProtoBuf.IExtensible
	{
		private string _shareId;
		/// <summary>
		/// Starts as empty to match its DefaultValue(""), so an unset description reads as empty
		/// rather than null.
		/// </summary>
		private string _shareDesc = string.Empty;
		private Equipment _equipmentInfo;
		private Reward _rewardInfo;
		
		/// <summary>
		/// Holds unmapped wire fields; GetExtensionObject creates it only when createIfMissing is
		/// true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		
		public ChatShareInfo() {}
		
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			
		/// <summary>
		/// Tag 1 is marked required but has no initial value, so it stays null until assigned.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"shareId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string shareId
		{
			get { return _shareId; }
			set { _shareId = value; }
		}

		[global::System.ComponentModel.DefaultValueAttribute("")]
		[global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"shareDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string shareDesc
		{
			get { return _shareDesc; }
			set { _shareDesc = value; }
		}

		/// <summary>
		/// Null when the message carries no tag 3; tag 4 behaves the same way.
		/// </summary>
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"equipmentInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Equipment equipmentInfo
		{
			get { return _equipmentInfo; }
			set { _equipmentInfo = value; }
		}

		[global::System.ComponentModel.DefaultValueAttribute(null)]
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"rewardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Reward rewardInfo
		{
			get { return _rewardInfo; }
			set { _rewardInfo = value; }
		}
	}
}
