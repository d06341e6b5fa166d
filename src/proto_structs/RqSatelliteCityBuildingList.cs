/*
 * Defines a protobuf-net message that holds the common RqData block, a cityId string and a signed
 * satelliteCityPos, all required. It repeats the RqResBuildingList layout and adds one more field
 * at tag 3, so tags 1 and 2 decode the same way in both messages.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqSatelliteCityBuildingList")]
	public class RqSatelliteCityBuildingList : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _cityId;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"cityId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string cityId
		{
			get { return _cityId; }
			set { _cityId = value; }
		}
		
		private int _satelliteCityPos;
		
		/// <summary>
		/// satelliteCityPos is a signed int in plain varint form. A value of 3 encodes as the
		/// single byte 0x03, but -1 takes ten bytes because it is sign-extended to 64 bits.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"satelliteCityPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int satelliteCityPos
		{
			get { return _satelliteCityPos; }
			set { _satelliteCityPos = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
