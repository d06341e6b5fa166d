/*
 * Defines a protobuf-net message that carries the common RqData block plus two unsigned values, x
 * at tag 2 and y at tag 3. All three are required, so they are written even when they are zero.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqGetSuperResourceDetail")]
	public class RqGetSuperResourceDetail : global::ProtoBuf.IExtensible
	{	
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private uint _x;
		
		/// <summary>
		/// As uint values with TwosComplement, x and y are encoded as varints: 0 to 127 fit in one
		/// byte, and 128 takes two.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint x
		{
			get { return _x; }
			set { _x = value; }
		}
		
		private uint _y;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint y
		{
			get { return _y; }
			set { _y = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
