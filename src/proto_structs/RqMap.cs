/*
 * Defines three protobuf-net messages. RqMap carries the common RqData block plus two repeated
 * lists, blockIds and blocks. BlockUpdateTime is the element type of blocks and pairs a blockId
 * with a long lastUpdatedAt. RqMapTile carries RqData with an unsigned x and y. A caller fills an
 * RqMap by adding entries to its getter-only lists; the serializer writes one field per element
 * and nothing at all for an empty list.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace proto_structs
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqMap")]
	public class RqMap : global::ProtoBuf.IExtensible
	{	
		private RqData _rqData;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}

		/// <summary>
		/// The list is readonly and created up front, so blockIds is never null. Deserialization
		/// appends into this same instance, and duplicate ids are kept as separate entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<uint> _blockIds = new global::System.Collections.Generic.List<uint>();

		/// <summary>
		/// There is no IsPacked flag, so each id gets its own tag-2 header: three ids cost three
		/// tag bytes plus their three varints.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, Name = @"blockIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<uint> blockIds
		{
			get { return _blockIds; }
		}

		/// <summary>
		/// Each BlockUpdateTime element is written as its own length-prefixed tag-3 submessage, in
		/// list order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<BlockUpdateTime> _blocks = new global::System.Collections.Generic.List<BlockUpdateTime>();

		[global::ProtoBuf.ProtoMember(3, Name = @"blocks", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<BlockUpdateTime> blocks
		{
			get { return _blocks; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BlockUpdateTime")]
	public class BlockUpdateTime : global::ProtoBuf.IExtensible
	{
		private uint _blockId;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"blockId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint blockId
		{
			get { return _blockId; }
			set { _blockId = value; }
		}
		
		private long _lastUpdatedAt;
		
		/// <summary>
		/// lastUpdatedAt is a signed long in plain varint form, so positive values up to 2^63-1
		/// fit, while negatives use ten bytes.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"lastUpdatedAt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long lastUpdatedAt
		{
			get { return _lastUpdatedAt; }
			set { _lastUpdatedAt = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Has the same shape as RqGetSuperResourceDetail: RqData at tag 1, x at tag 2 and y at tag 3,
	/// all required.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RqMapTile")]
	public class RqMapTile : global::ProtoBuf.IExtensible
	{	
		private RqData _rqData;		
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rqData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public RqData rqData
		{
			get { return _rqData; }
			set { _rqData = value; }
		}
		
		private uint _x;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint x
		{
			get { return _x; }
			set { _x = value; }
		}
		
		private uint _y;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint y
		{
			get { return _y; }
			set { _y = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
