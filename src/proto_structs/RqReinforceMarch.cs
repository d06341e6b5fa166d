/*
 * Defines a protobuf-net message that holds the common RqData block, unsigned toX/toY and
 * fromX/fromY pairs, a marchTeamId string and a MarchStartPositionType, numbered 1 to 7 and all
 * required. Its tags and types match RqMiningMarch one for one, so the same values encode to the
 * same bytes in both. Only the message type the sender chooses separates them.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqReinforceMarch")]
	public class RqReinforceMarch : global::ProtoBuf.IExtensible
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
		/// With TwosComplement on a uint, a toX of 1000 encodes as the two-byte varint 0xE8 0x07,
		/// after its one-byte tag.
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
		/// marchTeamId is written as a length prefix followed by its UTF-8 bytes. A five-character
		/// ASCII id costs one tag byte, one length byte and five data bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string marchTeamId
		{
			get { return _marchTeamId; }
			set { _marchTeamId = value; }
		}
		
		private MarchStartPositionType _positionType;
		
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
