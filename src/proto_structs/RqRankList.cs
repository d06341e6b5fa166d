/*
 * Defines a protobuf-net message that carries the common RqData block and four required strings,
 * playerId, typ, subtyp and filter, at tags 2 to 5. Each string is written as a length prefix
 * followed by its UTF-8 bytes, and an empty string is still sent as a zero-length field because
 * every field is required.
 */
using System;
using ProtoBuf;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqRankList")]
	public class RqRankList : global::ProtoBuf.IExtensible
	{
		private RqData _rqData;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private string _playerId;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"playerId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string playerId
		{
			get { return _playerId; }
			set { _playerId = value; }
		}
		
		private string _typ;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"typ", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string typ
		{
			get { return _typ; }
			set { _typ = value; }
		}
		
		private string _subtyp;
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"subtyp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string subtyp
		{
			get { return _subtyp; }
			set { _subtyp = value; }
		}
		
		private string _filter;
		
		/// <summary>
		/// filter is the last field, at tag 5. A new field needs a fresh number above 5 so that
		/// existing readers keep decoding the four strings unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"filter", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string filter
		{
			get { return _filter; }
			set { _filter = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
