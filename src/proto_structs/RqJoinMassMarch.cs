/*
 * Defines a protobuf-net message that carries two strings, marchId and marchTeamId, an unsigned
 * fromX/fromY pair and a MarchStartPositionType enum, next to the common RqData block. Every
 * member is required, so the serializer writes each one even at its default value.
 */
using System;
using ProtoBuf;

namespace proto_structs
{	
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqJoinMassMarch")]
	public class RqJoinMassMarch : global::ProtoBuf.IExtensible
	{	
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _marchId;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"marchId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string marchId
		{
			get { return _marchId; }
			set { _marchId = value; }
		}
		
		private string _marchTeamId;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string marchTeamId
		{
			get { return _marchTeamId; }
			set { _marchTeamId = value; }
		}
		
		private uint _fromX;
		
		/// <summary>
		/// Tag numbers jump from 3 to 6 here. The wire format matches fields by these numbers, so
		/// they must stay as declared for peers to decode fromX, fromY and positionType correctly.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"fromX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint fromX
		{
			get { return _fromX; }
			set { _fromX = value; }
		}
		
		private uint _fromY;
		
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"fromY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint fromY
		{
			get { return _fromY; }
			set { _fromY = value; }
		}
		
		private MarchStartPositionType _positionType;
		
		/// <summary>
		/// The enum is written as its underlying integer in varint form, so the peer must use the
		/// same numeric value for each MarchStartPositionType member.
		/// </summary>
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"positionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public MarchStartPositionType positionType
		{
			get { return _positionType; }
			set { _positionType = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
