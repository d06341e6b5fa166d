/*
 * Defines a protobuf-net message that holds the common RqData block at tag 1 and a string id at
 * tag 2. Both are flagged required, so the serializer always emits them.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqClaimeGoldMine")]
	public class RqClaimeGoldMine : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _id;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		/// <summary>
		/// Holds fields the reader does not recognise, so they survive a read-write round trip. The
		/// store is created only when it is requested with createIfMissing set to true.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
