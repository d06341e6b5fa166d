/*
 * Defines a protobuf-net message that holds the common RqData block at tag 1 and a required string
 * id at tag 2.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqInstantJob")]
	public class RqInstantJob : global::ProtoBuf.IExtensible
	{	
		private RqData _rqData;
		
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _id;
		
		/// <summary>
		/// Fields on the wire are identified by tag number, not by property order. Changing the 2
		/// here would make a peer treat id as an unknown field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
