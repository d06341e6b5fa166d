/*
 * Defines a protobuf-net message that carries the common RqData block and a required marchTeamId
 * string. RqJoinMassMarch, RqMiningMarch and RqReinforceMarch also send a marchTeamId.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqRecallMarchTeam")]
	public class RqRecallMarchTeam : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _marchTeamId;
		
		/// <summary>
		/// Here marchTeamId is tag 2, while the other messages that carry it place it at tag 3 or
		/// tag 6.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"marchTeamId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string marchTeamId
		{
			get { return _marchTeamId; }
			set { _marchTeamId = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
