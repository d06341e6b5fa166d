/*
 * Defines a protobuf-net message with two required fields, rqData and reportNotificationId, and
 * two optional ones, reportId and isShare. The optional pair carry DefaultValue attributes, so the
 * serializer leaves them out whenever they equal those defaults. When a reader finds them absent,
 * the fields keep their initial values.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqGetReportContent")]
	public class RqGetReportContent : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _reportNotificationId;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"reportNotificationId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string reportNotificationId
		{
			get { return _reportNotificationId; }
			set { _reportNotificationId = value; }
		}
		
		/// <summary>
		/// Starts as string.Empty to match its DefaultValue of "", so a newly built request with no
		/// reportId writes nothing for tag 3.
		/// </summary>
		private string _reportId = string.Empty;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"reportId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string reportId
		{
			get { return _reportId; }
			set { _reportId = value; }
		}
		
		private bool _isShare;
		
		/// <summary>
		/// False is the declared default, so isShare goes on the wire only when it is set to true.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"isShare", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool isShare
		{
			get { return _isShare; }
			set { _isShare = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
