using System;
using ProtoBuf;

namespace proto_structs
{
    /// <summary>
    /// Defines a protobuf-net message that pairs the common RqData block with a RankActivityType at
    /// tag 2, both required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqRankActivityInfo")]
	public class RqRankActivityInfo : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}

		private RankActivityType _actyp;
		
		/// <summary>
		/// The enum travels as its integer value in varint form, so the RankActivityType numbering
		/// must agree with the peer's schema.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"actyp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public RankActivityType actyp
		{
			get { return _actyp; }
			set { _actyp = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
