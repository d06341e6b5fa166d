/*
 * Describes one alliance as a protobuf-net message. Each public property is backed by a private
 * field, and its ProtoMember attribute maps it to a fixed field number and wire name. The numbers
 * 1 to 14 identify fields on the wire, so changing a number or an encoding breaks compatibility
 * with data already written. Every member is marked IsRequired, so protobuf-net writes it even
 * when it holds its default value. Integer and enum members use the TwosComplement varint
 * encoding, and strings and bools use the default encoding.
 */
namespace proto_structs
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AllianceSummary")]
	public class AllianceSummary : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The public parameterless constructor lets the serializer create an instance before it
		/// fills the fields.
		/// </summary>
		public AllianceSummary() {}
		
		private string _id;
		private string _name;
		private string _tag;
		private string _flag;
		private string _desc;
		private uint _level;
		private uint _requiredLevel;
		private ulong _power;
		private string _leaderName;
		private uint _memberCount;
		private bool _openApplication;
		private bool _openEnrollment;
		private ulong _appliedTime;
		private Locale _lang;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string tag
		{
			get { return _tag; }
			set { _tag = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string flag
		{
			get { return _flag; }
			set { _flag = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string desc
		{
			get { return _desc; }
			set { _desc = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"requiredLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint requiredLevel
		{
			get { return _requiredLevel; }
			set { _requiredLevel = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong power
		{
			get { return _power; }
			set { _power = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"leaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string leaderName
		{
			get { return _leaderName; }
			set { _leaderName = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"memberCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint memberCount
		{
			get { return _memberCount; }
			set { _memberCount = value; }
		}
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"openApplication", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool openApplication
		{
			get { return _openApplication; }
			set { _openApplication = value; }
		}
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"openEnrollment", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool openEnrollment
		{
			get { return _openEnrollment; }
			set { _openEnrollment = value; }
		}
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"appliedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public ulong appliedTime
		{
			get { return _appliedTime; }
			set { _appliedTime = value; }
		}
		/// <summary>
		/// The Locale enum travels as its underlying integer value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"lang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Locale lang
		{
			get { return _lang; }
			set { _lang = value; }
		}
		/// <summary>
		/// Holds fields read from the wire that this class does not declare, so they are written
		/// back out when the object is serialized again.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Explicit IExtensible implementation that passes the field by reference to protobuf-net's
		/// Extensible helper, which creates the extension object only when createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
