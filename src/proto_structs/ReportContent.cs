/*
 * A protobuf-net message contract that carries a report as up to eight optional sub-messages, one
 * per report kind, each under its own field number from 1 to 8. Nothing here enforces that exactly
 * one is set: any mix of fields, or none, can be present, so readers must null-check each one. An
 * extension object keeps fields this contract does not declare.
 */
namespace proto_structs
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReportContent")]
	public partial class ReportContent : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The deserializer can create the object with this constructor and then fill in the fields
		/// it finds, so any field absent from the input stays null.
		/// </summary>
		public ReportContent() {}
		
		private proto_structs.BattleReportContent _battleReportContent;
		/// <summary>
		/// The number 1 is the tag written on the wire, so renaming the property is harmless, but
		/// changing the number breaks reading of data already encoded. DefaultValue of a reference
		/// type is null, and a null field is not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battleReportContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(proto_structs.BattleReportContent))]
		public proto_structs.BattleReportContent battleReportContent
		{
			get { return _battleReportContent; }
			set { _battleReportContent = value; }
		}
		private proto_structs.GatherReportContent _gatherReportContent;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gatherReportContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(proto_structs.GatherReportContent))]
		public proto_structs.GatherReportContent gatherReportContent
		{
			get { return _gatherReportContent; }
			set { _gatherReportContent = value; }
		}
		private proto_structs.TransportReportContent _transportContent;
		/// <summary>
		/// The wire name is transportContent while the type is TransportReportContent; the encoding
		/// uses only tag 3.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"transportContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(proto_structs.TransportReportContent))]
		public proto_structs.TransportReportContent transportContent
		{
			get { return _transportContent; }
			set { _transportContent = value; }
		}
		private proto_structs.ReinforceReportContent _reinforceContent;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reinforceContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(proto_structs.ReinforceReportContent))]
		public proto_structs.ReinforceReportContent reinforceContent
		{
			get { return _reinforceContent; }
			set { _reinforceContent = value; }
		}
		private proto_structs.SpyReportContent _spyContent;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"spyContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(proto_structs.SpyReportContent))]
		public proto_structs.SpyReportContent spyContent
		{
			get { return _spyContent; }
			set { _spyContent = value; }
		}
		private proto_structs.SpyedReportContent _spyedContent;
		/// <summary>
		/// Tags 5 and 6 use different message types, so data for one cannot be read through the
		/// other.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"spyedContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(proto_structs.SpyedReportContent))]
		public proto_structs.SpyedReportContent spyedContent
		{
			get { return _spyedContent; }
			set { _spyedContent = value; }
		}
		private proto_structs.TreasureReportContent _treasureContent;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"treasureContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(proto_structs.TreasureReportContent))]
		public proto_structs.TreasureReportContent treasureContent
		{
			get { return _treasureContent; }
			set { _treasureContent = value; }
		}
		private proto_structs.TransTroopReportContent _transTroopContent;
		/// <summary>
		/// Tag 8 is the highest in use, so a new report kind needs a number that no other field
		/// uses.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"transTroopContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(proto_structs.TransTroopReportContent))]
		public proto_structs.TransTroopReportContent transTroopContent
		{
			get { return _transTroopContent; }
			set { _transTroopContent = value; }
		}
		/// <summary>
		/// Holds fields from the input whose tags this class does not declare, so they can be
		/// written back out when the object is serialized again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Returns the stored extension object, creating it on demand only when createIfMissing is
		/// true; otherwise it may return null.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
