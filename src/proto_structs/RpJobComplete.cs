/*
 * Defines a message holding an optional rpData at field 1 and a required job id string at field 2,
 * with an extension object keeping any unmapped fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace proto_structs {
	[ProtoContract(Name = @"RpJobComplete")]
	[Serializable]
	public partial class RpJobComplete : IExtensible {
		public RpJobComplete() {}
		
		private RpData _rpData;
		[ProtoMember(1, IsRequired = false, Name = @"rpData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[DefaultValue(null)]
		public RpData rpData {
			get { return _rpData; }
			set { _rpData = value; }
		}
		private string _completedJobId;
		/// <summary>
		/// Written as a length-prefixed UTF-8 string under field 2.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"completedJobId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string completedJobId {
			get { return _completedJobId; }
			set { _completedJobId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) 
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
