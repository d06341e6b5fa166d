/*
 * Defines a protobuf-net message with a string, a 64-bit value, two int counters and a nested
 * LuckDrawPrice message. All five are marked required, so each is written on every serialization,
 * even when it is zero.
 */
namespace proto_structs
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LuckDrawRecord")]
	public class LuckDrawRecord : global::ProtoBuf.IExtensible
	{
		public LuckDrawRecord() {}
		
		private string _type;
		/// <summary>
		/// Tag numbers, not property names, identify fields on the wire, so renumbering any tag
		/// breaks data already encoded.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string type
		{
			get { return _type; }
			set { _type = value; }
		}
		private long _lastDrawAt;
		/// <summary>
		/// TwosComplement writes a plain varint, so a negative value costs ten bytes instead of
		/// being zig-zag encoded.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastDrawAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long lastDrawAt
		{
			get { return _lastDrawAt; }
			set { _lastDrawAt = value; }
		}
		private int _dayDrawTimes;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dayDrawTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int dayDrawTimes
		{
			get { return _dayDrawTimes; }
			set { _dayDrawTimes = value; }
		}
		private int _drawTimes;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"drawTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int drawTimes
		{
			get { return _drawTimes; }
			set { _drawTimes = value; }
		}
		private LuckDrawPrice _next;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"next", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public LuckDrawPrice next
		{
			get { return _next; }
			set { _next = value; }
		}

		/// <summary>
		/// Holds fields with undeclared tags read from input, so they survive a decode and
		/// re-encode.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
