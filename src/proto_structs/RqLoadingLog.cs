/*
 * Defines a protobuf-net message that holds the common RqData block, a string typ and an int time.
 * Each is required, so all three are always written.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqLoadingLog")]
	public class RqLoadingLog : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _typ;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"typ", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string typ
		{
			get { return _typ; }
			set { _typ = value; }
		}
		
		private int _time;
		
		/// <summary>
		/// time is a signed int encoded with TwosComplement rather than ZigZag. A non-negative
		/// value stays short, for example 100 takes one byte, but a negative value is sign-extended
		/// and takes ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
