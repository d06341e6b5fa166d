/*
 * Defines a protobuf-net message that pairs the common RqData block with a required cityId string
 * at tag 2.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqResBuildingList")]
	public class RqResBuildingList : global::ProtoBuf.IExtensible
	{	
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _cityId;
		
		/// <summary>
		/// RqSatelliteCityBuildingList also sends cityId at tag 2, but RqResearch sends it at tag
		/// 3, so the number must be checked per message.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"cityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
