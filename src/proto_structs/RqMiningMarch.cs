/*
 * Defines a protobuf-net message that carries the common RqData block, unsigned toX/toY and
 * fromX/fromY pairs, a marchTeamId string and a MarchStartPositionType. All seven members are
 * required and numbered 1 to 7 without gaps, so the serializer emits every one of them, including
 * values that are zero.
 */
using System;
using ProtoBuf;

namespace proto_structs
{	
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqMiningMarch")]
	public class RqMiningMarch : global::ProtoBuf.IExtensible
	{	
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private uint _toX;
		
		/// <summary>
		/// toX and toY come before fromX and fromY in tag order (tags 2-3, then 4-5). In
		/// RqJoinMassMarch, by contrast, fromX and fromY sit at tags 6 and 7.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"toX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint toX
		{
			get { return _toX; }
			set { _toX = value; }
		}
		
		private uint _toY;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"toY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint toY
		{
			get { return _toY; }
			set { _toY = value; }
		}
		
		private uint _fromX;
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"fromX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint fromX
		{
			get { return _fromX; }
			set { _fromX = value; }
		}
		
		private uint _fromY;
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"fromY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint fromY
		{
			get { return _fromY; }
			set { _fromY = value; }
		}
		
		private string _marchTeamId;
		
		/// <summary>
		/// marchTeamId is tag 6 here and in RqReinforceMarch, but tag 3 in RqJoinMassMarch and tag
		/// 2 in RqRecallMarchTeam.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string marchTeamId
		{
			get { return _marchTeamId; }
			set { _marchTeamId = value; }
		}
		
		private MarchStartPositionType _positionType;
		
		/// <summary>
		/// positionType sits at tag 7 here but at tag 8 in RqJoinMassMarch, so code that builds
		/// either message must not assume a shared numbering.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"positionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
