/*
 * Defines a protobuf-net message that carries the common RqData block, a name string at tag 2 and
 * a cityId string at tag 3. All are required, so each is written even when it is empty.
 */
using System;
using ProtoBuf;

namespace proto_structs
{	
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqResearch")]
	public class RqResearch : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _name;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		private string _cityId;
		
		/// <summary>
		/// cityId is tag 3 here, not tag 2 as in RqResBuildingList, because name occupies tag 2.
		/// Swapping the numbers would make a peer read name as cityId and the reverse.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"cityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
